// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (no Unity and no platform sign-in service runs here): answers "not signed in"; callbacks come on the next frame.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        void ReportProgress(Action<bool> callback);
    }

    public interface IAchievementDescription
    {
        string id { get; set; }
        string title { get; }
        string achievedDescription { get; }
        string unachievedDescription { get; }
        int points { get; }
    }

    /// <summary>The player of this device, never signed in.</summary>
    internal sealed class SignedOutLocalUser : ILocalUser
    {
        public string userName { get { return ""; } }
        public string id { get { return ""; } }
        public bool isFriend { get { return false; } }
        public UserState state { get { return UserState.Offline; } }
        public Texture2D image { get { return null; } }
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }
        public bool authenticated { get { return false; } }
        public bool underage { get { return false; } }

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
