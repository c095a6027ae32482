// Stand-in for SPTwitter and SPShareUtility (Stan's Assets Mobile Social plug-in): init and sign-in succeed at once,
// and a share leaves the game and comes back, as the share sheet does, which is how the game learns that it was sent.
using UnityEngine;
using UnionAssets.FLE;

namespace Twitter
{
    public class SPTwitter : EventDispatcher
    {
        static SPTwitter _instance;

        public static SPTwitter instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("SPTwitter");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<SPTwitter>();
                }
                return _instance;
            }
        }

        public bool IsAuthed { get; private set; }

        public void Init(string consumerKey, string consumerSecret)
        {
            dispatch("twitter_inited");
        }

        public void AuthenticateUser()
        {
            IsAuthed = true;
            dispatch("authentication_succeeded");
        }

        public void LogOut()
        {
            IsAuthed = false;
        }
    }

    public static class SPShareUtility
    {
        public static void TwitterShare(string status, Texture2D texture)
        {
            foreach (bool focus in new bool[] { false, true })
                foreach (Object o in Object.FindObjectsOfType(typeof(GameObject)))
                    ((GameObject)o).SendMessage("OnApplicationFocus", focus, SendMessageOptions.DontRequireReceiver);
        }
    }
}
