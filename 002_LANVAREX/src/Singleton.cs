/// <summary>
/// Plain (non-MonoBehaviour) singleton: the first read of instance creates it.
/// </summary>
public class Singleton<T> where T : class, new()
{
    static T m_Instance = null;

    public static T instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new T();
            return m_Instance;
        }
    }
}
