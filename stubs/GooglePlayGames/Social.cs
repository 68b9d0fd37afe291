// Stand-in for Unity's UnityEngine.Social and UnityEngine.SocialPlatforms (a sign-in service, not rebuilt): a local user who signs in at once.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>Front for the active social platform; PlayGamesPlatform.Activate() replaces the default local one.</summary>
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active
        {
            get { if (active == null) active = new Local(); return active; }
            set { active = value; }
        }
        public static ILocalUser localUser { get { return Active.localUser; } }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    /// <summary>Unity's default platform: only the local user.</summary>
    public class Local : ISocialPlatform
    {
        readonly Impl.LocalUser user = new Impl.LocalUser();
        public ILocalUser localUser { get { return user; } }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>The person at this machine; signing in always succeeds and the callback runs at once.</summary>
    public class LocalUser : ILocalUser
    {
        bool isAuthenticated;
        public bool authenticated { get { return isAuthenticated; } }
        public string userName { get { return Environment.UserName; } }
        public string id { get { return "local:" + Environment.UserName; } }
        public void Authenticate(Action<bool> callback)
        {
            isAuthenticated = true;
            if (callback != null) callback(true);
        }
        public void SetAuthenticated(bool value) { isAuthenticated = value; }
    }
}
