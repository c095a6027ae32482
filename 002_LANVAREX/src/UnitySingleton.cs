/*
 * Gives each subclass T one shared MonoBehaviour instance. The getter finds the instance in the
 * scene, or creates it on a new GameObject, on first access, and it is kept across scene loads
 * unless isUseDontDestroyOption is cleared. Init, run from the getter or from Start, records the
 * instance and caches transform and gameObject. A second copy that reaches Init destroys its own
 * GameObject.
 */
using UnityEngine;

//Unity Monobehaviour singleton
public class UnitySingleton<T> : MonoBehaviour where T : UnitySingleton<T> {
    /// <summary>
    /// Static fields are separate for each closed generic type, so each T has its own slot.
    /// </summary>
    static T m_Instance = null;
    public int InstanceID = 0;

    protected bool isUseDontDestroyOption = true;

    public static T instance {
        get {
            if(m_Instance == null) {
                m_Instance = FindObjectOfType(typeof(T)) as T;

                if(m_Instance == null) {  //No Instance....
                    // Adding the component runs Awake at once; Start later calls Init, which
                    // registers this object because it is already stored with InstanceID 0.
                    m_Instance = new GameObject(typeof(T).ToString(), typeof(T)).GetComponent<T>();

                    if(m_Instance == null)
                        Debug.LogError("Immortal Instance Init ERROR - " + typeof(T).ToString());
                }
                else
                    m_Instance.Init();
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// Hides the inherited property and stays null until Init runs.
    /// </summary>
    public new Transform transform {
        get;
        private set;
    }

    public new GameObject gameObject {
        get;
        private set;
    }
    //어웨이크가 무슨 일을 하던 init ()을 외부에서 호출할 필요 없이 인스턴스를 사용할 수 있도록 보장.
    void Awake() {
        AwakeInit();

        if(isUseDontDestroyOption == true)
            DontDestroyOnLoad(base.gameObject);
    }

    protected virtual void AwakeInit() { }

    void Start() {
        Init();
    }

    protected virtual void Init() {
        //No Instance or Gameobject Changed.... 
        if(m_Instance == null || (m_Instance == this && InstanceID == 0)) {
            transform = base.transform;
            gameObject = base.gameObject;
            InstanceID = base.GetInstanceID();

            m_Instance = this as T;
        } 
        else if(m_Instance != this) {   //Instance, but new gameobject... -> destroy
            Destroy(base.gameObject);
        }
    }

    protected virtual void OnDestroy() {
    }

    public virtual void OnApplicationPause() {
    }

    public virtual void OnApplicationQuit() {
        Destroy(gameObject);
    }
}
