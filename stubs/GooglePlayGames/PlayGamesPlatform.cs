// Stand-in for the Google Play Games plugin's PlayGamesPlatform and configuration (a sign-in/cloud-save service, not rebuilt): local sign-in, saved games as files.
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly PlayGamesClientConfiguration config;
        /// <summary>
        /// Signs in at once with no account or network, unlike the plugin's user, who signs in
        /// through Google Play services; it is not the user of Social's default Local platform.
        /// </summary>
        readonly LocalUser user = new LocalUser();
        /// <summary>
        /// Saves stay as files on this device and never sync between devices.
        /// </summary>
        readonly FileSavedGameClient savedGames;

        PlayGamesPlatform(PlayGamesClientConfiguration config)
        {
            this.config = config;
            savedGames = new FileSavedGameClient(user);
        }

        /// <summary>The platform; made with the default configuration if InitializeInstance was not called.</summary>
        public static PlayGamesPlatform Instance
        {
            get { if (instance == null) instance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration); return instance; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform(configuration);
        }

        /// <summary>Makes this platform Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void SignOut() { user.SetAuthenticated(false); }

        public ISavedGameClient SavedGame
        {
            get
            {
                if (!config.IsSavedGamesEnabled)
                    throw new System.InvalidOperationException("Saved games are not enabled in PlayGamesClientConfiguration");
                return savedGames;
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();
        public bool IsSavedGamesEnabled { get; private set; }

        public class Builder
        {
            bool enableSavedGames;
            public Builder EnableSavedGames() { enableSavedGames = true; return this; }
            public PlayGamesClientConfiguration Build()
            {
                PlayGamesClientConfiguration c = new PlayGamesClientConfiguration();
                c.IsSavedGamesEnabled = enableSavedGames;
                return c;
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>Named by src's InvitationReceivedDelegate; no invitations arrive offline.</summary>
    public class Invitation { }
}
