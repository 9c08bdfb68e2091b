// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (no Unity and no platform sign-in service runs here): answers "not signed in"; callbacks come on the next frame.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
    }

    public interface IAchievement { }

    public interface IAchievementDescription { }

    /// <summary>The player of this device, never signed in.</summary>
    internal sealed class SignedOutLocalUser : ILocalUser
    {
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }

        public void Authenticate(Action<bool> callback) { Social.Answer(callback, false); }
        public void LoadFriends(Action<bool> callback) { Social.Answer(callback, false); }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly ILocalUser s_LocalUser = new SignedOutLocalUser();

        public static ILocalUser localUser { get { return s_LocalUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Answer(callback, false); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Answer(callback, false); }
        public static void LoadAchievements(Action<IAchievement[]> callback) { Answer(callback, new IAchievement[0]); }
        public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { Answer(callback, new IAchievementDescription[0]); }

        /// <summary>Nobody is signed in: nothing to show.</summary>
        public static void ShowAchievementsUI() { }
        public static void ShowLeaderboardUI() { }

        internal static void Answer<T>(Action<T> callback, T value)
        {
            if (callback != null) Engine.Later(() => callback(value));
        }
    }
}
