// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plug-in): the Social platform once activated;
// signs in at once as a stand-in user and records the achievement progress it is given.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class User : ILocalUser
        {
            public string userName { get { return "Stand-in player"; } }
            public string id { get { return "gpg-" + SystemInfo.deviceUniqueIdentifier; } }
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback) { Instance.Authenticate(this, callback); }
        }

        static PlayGamesPlatform instance;
        readonly User user = new User();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        /// <summary>
        /// Signs in at once with no sign-in screen and never fails, unlike the plug-in.
        /// </summary>
        public void Authenticate(ILocalUser unused, Action<bool> callback)
        {
            user.authenticated = true;
            if (callback != null) callback(true);
        }

        public void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            if (user.authenticated) progress[achievementID] = value;
            if (callback != null) callback(user.authenticated);
        }

        /// <summary>
        /// Only logs the count; the plug-in opens the achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("[PlayGames] achievements: " + progress.Count + " reported");
        }

        public void SignOut()
        {
            user.authenticated = false;
        }
    }
}
