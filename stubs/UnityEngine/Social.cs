// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (Unity engine): the default platform signs in at
// once as a stand-in user and records the achievement progress it is given; a plug-in may set Social.Active.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        /// <summary>
        /// Unity's Social has no such member. It drops the chosen platform, so the next read of
        /// Active makes a new Local.
        /// </summary>
        internal static void ResetState() { active = null; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// This holds only Authenticate and authenticated. Unity's ILocalUser also carries profile
    /// members such as userName, id and friends.
    /// </summary>
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void Authenticate(ILocalUser user, Action<bool> callback);
    }

    public class Local : ISocialPlatform
    {
        class User : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
        }

        readonly User user = new User();
        public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public ILocalUser localUser { get { return user; } }
        public void Authenticate(ILocalUser u, Action<bool> callback) { u.Authenticate(callback); }
        public void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok) progress[achievementID] = value;
            if (callback != null) callback(ok);
        }
        public void ShowAchievementsUI() { Debug.Log("[Social] achievements: " + progress.Count + " reported"); }
        internal static void ResetState() { progress.Clear(); Social.ResetState(); }
    }
}
