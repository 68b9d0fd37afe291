// Stand-in for the Google Play Games plugin's saved-game API (a cloud-save service, not rebuilt): each saved game is a file under Application.persistentDataPath.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        /// <summary>The request could not be served, e.g. there is no saved data to read.</summary>
        InternalError = -2,
        AuthenticationError = -3,
        /// <summary>Bad file name, or metadata that is not open.</summary>
        BadInputError = -4
    }

    /// <summary>
    /// Only one of the plugin's strategies is defined here, and this client takes it without acting
    /// on it.
    /// </summary>
    public enum ConflictResolutionStrategy { UseLongestPlaytime }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }
        string Filename { get; }
        string Description { get; }
        TimeSpan TotalTimePlayed { get; }
        DateTime LastModifiedTimestamp { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    /// <summary>
    /// Carries only a description, while the plugin's update can also set played time and a cover
    /// image; so a commit keeps TotalTimePlayed as open read it, zero for a file never saved.
    /// </summary>
    public struct SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }
        public bool IsDescriptionUpdated { get { return UpdatedDescription != null; } }

        public class Builder
        {
            string description;
            public Builder WithUpdatedDescription(string description) { this.description = description; return this; }
            public SavedGameMetadataUpdate Build() { SavedGameMetadataUpdate u = new SavedGameMetadataUpdate(); u.UpdatedDescription = description; return u; }
        }
    }

    class FileMetadata : ISavedGameMetadata
    {
        public bool IsOpen { get; set; }
        public string Filename { get; set; }
        public string Description { get; set; }
        public TimeSpan TotalTimePlayed { get; set; }
        public DateTime LastModifiedTimestamp { get; set; }
    }

    /// <summary>
    /// Keeps "cloud_NAME.bin" (the data) and "cloud_NAME.meta" (description, time played in ticks, modified time)
    /// in persistentDataPath. Callbacks run at once, before the call returns. Needs the platform's user signed in.
    /// With one copy there is never a conflict to resolve.
    /// </summary>
    class FileSavedGameClient : ISavedGameClient
    {
        static readonly Regex ValidName = new Regex("^[a-zA-Z0-9._~-]{1,100}$");
        readonly ILocalUser user;

        public FileSavedGameClient(ILocalUser user) { this.user = user; }

        static string PathOf(string filename, string ext) { return Path.Combine(Application.persistentDataPath, "cloud_" + filename + ext); }

        /// <summary>
        /// The data source is ignored: the plugin can read from cache or network as asked, while
        /// here there is only the local file.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!user.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            if (filename == null || !ValidName.IsMatch(filename)) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            FileMetadata meta = new FileMetadata { IsOpen = true, Filename = filename, Description = "" };
            string metaPath = PathOf(filename, ".meta");
            if (File.Exists(metaPath))
            {
                string[] lines = File.ReadAllLines(metaPath);
                if (lines.Length >= 3)
                {
                    meta.Description = lines[0];
                    meta.TotalTimePlayed = TimeSpan.FromTicks(long.Parse(lines[1], CultureInfo.InvariantCulture));
                    meta.LastModifiedTimestamp = DateTime.Parse(lines[2], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                }
            }
            callback(SavedGameRequestStatus.Success, meta);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!user.authenticated) { completedCallback(SavedGameRequestStatus.AuthenticationError, new byte[0]); return; }
            if (metadata == null || !metadata.IsOpen) { completedCallback(SavedGameRequestStatus.BadInputError, new byte[0]); return; }
            string dataPath = PathOf(metadata.Filename, ".bin");
            if (!File.Exists(dataPath)) { completedCallback(SavedGameRequestStatus.InternalError, new byte[0]); return; }
            completedCallback(SavedGameRequestStatus.Success, File.ReadAllBytes(dataPath));
        }

        /// <summary>Writes the data and metadata; the metadata passed in is closed by the commit, as the service does.</summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!user.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            FileMetadata open = metadata as FileMetadata;
            if (open == null || !open.IsOpen || updatedBinaryData == null) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            FileMetadata saved = new FileMetadata
            {
                IsOpen = false, Filename = open.Filename, TotalTimePlayed = open.TotalTimePlayed, LastModifiedTimestamp = DateTime.UtcNow,
                Description = (updateForMetadata.IsDescriptionUpdated ? updateForMetadata.UpdatedDescription : open.Description).Replace('\n', ' ')
            };
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(PathOf(saved.Filename, ".bin"), updatedBinaryData);
            File.WriteAllLines(PathOf(saved.Filename, ".meta"), new string[] {
                saved.Description, saved.TotalTimePlayed.Ticks.ToString(CultureInfo.InvariantCulture), saved.LastModifiedTimestamp.ToString("o", CultureInfo.InvariantCulture) });
            open.IsOpen = false;
            callback(SavedGameRequestStatus.Success, saved);
        }
    }
}
