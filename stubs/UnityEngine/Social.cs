// Stand-in for the Unity engine: Social (UnityEngine.SocialPlatforms). This machine has no social
// platform (Game Center) account: the local user is not authenticated and Authenticate reports failure.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        UserState state { get; }
    }

    public enum UserState
    {
        Online = 0,
        OnlineAndAway = 1,
        OnlineAndBusy = 2,
        Offline = 3,
        Playing = 4
    }

    internal sealed class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        public bool authenticated => false;
        public bool underage => false;
        public string userName => "";
        public string id => "0";
        public UserState state => UserState.Offline;
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly SocialPlatforms.ILocalUser s_LocalUser = new SocialPlatforms.LocalUser();
        public static SocialPlatforms.ILocalUser localUser => s_LocalUser;
    }
}
