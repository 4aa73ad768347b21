// Stand-in for UnityEngine.Social (sign-in service, not rebuilt): a local player signs in at once.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine {
    public static class Social {
        class LocalUser : ILocalUser {
            public bool authenticated { get; private set; }
            /// <summary>
            /// Always succeeds at once, unlike the real sign-in, which can fail.
            /// </summary>
            public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
        }
        static readonly LocalUser user = new LocalUser();
        public static ILocalUser localUser { get { return user; } }
        public static void ShowAchievementsUI() { EngineHost.Print("Social: show achievements"); }
    }
}
