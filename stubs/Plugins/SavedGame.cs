// Stand-in for the Google Play Games plugin's saved games: each named slot is a file under
// Host.persistentDataPath instead of a cloud save.
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success }

    public enum ConflictResolutionStrategy { UseUnmerged }

    public interface ISavedGameMetadata { }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }

    // A slot here is only its bytes, so the metadata update holds nothing.
    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            public Builder WithUpdatedDescription(string description)
            {
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan playedTime)
            {
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    class SavedGameSlot : ISavedGameMetadata
    {
        public string path;
    }

    class SavedGameFiles : ISavedGameClient
    {
        /// <summary>
        /// The data source and conflict strategy are ignored, and the callback runs before this
        /// returns, while the plugin answers asynchronously once the service replies.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            callback(SavedGameRequestStatus.Success,
                new SavedGameSlot { path = Path.Combine(Application.persistentDataPath, filename + ".savedgame") });
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameSlot slot = (SavedGameSlot)metadata;
            File.WriteAllBytes(slot.path, updatedBinaryData);
            Debug.Log("SavedGame: wrote " + updatedBinaryData.Length + " bytes to " + Path.GetFileName(slot.path));
            callback(SavedGameRequestStatus.Success, slot);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            // No sign-in is needed to read a slot here, unlike the plugin.
            SavedGameSlot slot = (SavedGameSlot)metadata;
            completedCallback(SavedGameRequestStatus.Success, File.Exists(slot.path) ? File.ReadAllBytes(slot.path) : new byte[0]);
        }
    }
}
