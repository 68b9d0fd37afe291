#define USE_GOOGLE_PLAY

using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

#if USE_GOOGLE_PLAY
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
#endif

public class mPGSManager
{
    // static string to access
    private static string _Save_Name = "_PLAYER_SAVE_DATA";

    public static mPGSManager instance;

    // Update (Upon new save file)
    public bool _Last_Load_Status;

    public mPGSManager()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    #region android
    public void Initilize()
    {
#if USE_GOOGLE_PLAY
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
#endif
    }

    public bool isSignedIn()
    {
        return Social.localUser.authenticated;
    }

    public void SignIn()
    {
        if (Social.localUser.authenticated)
            return;

        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("You've successfully logged in");
            }
            else
            {
                Debug.Log("Login failed for some reason");
            }
        });


    }

    public void SignOut()
    {
        if (Social.localUser.authenticated == false)
            return;

        PlayGamesPlatform.Instance.SignOut();
    }

    

    #endregion

    #region android_savedata
    public void CloudSaveGame()
    {
#if USE_GOOGLE_PLAY
        ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(_Save_Name, DataSource.ReadCacheOrNetwork,
        ConflictResolutionStrategy.UseLongestPlaytime, SaveGameAndroidFunction);
#endif
    }
    
    // Save and Load Android
    private void SaveGameAndroidFunction(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            byte[] _data = Encoding.ASCII.GetBytes(mDataManager.instance.SerializeSaveData());

            // Create new saved game builder
            SavedGameMetadataUpdate _update = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("Saved at " + System.DateTime.Now.ToString()).Build();

            // Commit 
            ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(meta, _update, _data, SaveAndroidUpdate);
        }
    }

    void SaveAndroidUpdate(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        Debug.Log(status);
    }

    public void CloudLoadGame()
    {
#if (USE_GOOGLE_PLAY)

        ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(_Save_Name, DataSource.ReadCacheOrNetwork,
        ConflictResolutionStrategy.UseLongestPlaytime, LoadGameAndroidFunction);
#endif
    }

    private void LoadGameAndroidFunction(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        if (status == SavedGameRequestStatus.Success)
            ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(meta, LoadAndroidReadCallback);
    }

    void LoadAndroidReadCallback(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            string _ascii_value = Encoding.ASCII.GetString(data);

            _Last_Load_Status = mDataManager.instance.UnserializeLoadData(_ascii_value);

            MainMenuController.instance._Team_Name.text = GameController.instance._Team_Data._Display_Name;
            MainMenuController.instance._Coins.text = mDataManager.instance.GetCoins().ToString();
        }
    }
    #endregion
}
