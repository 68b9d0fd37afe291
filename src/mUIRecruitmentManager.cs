/*
 * Runs the recruitment screen, where coins buy a pack of three random players and one of them
 * joins the roster. OpenPack rolls a rarity per card, saves the three players to PlayerPrefs and
 * sets _GENERATED_PACK_CHOSEN to 1 until ClickCard takes one. Reopening the screen with the flag
 * set therefore reloads the same three cards and replays the reveal. InitAnimation and Update
 * stagger that reveal, and Refresh keeps the buy button and roster label in step with coins,
 * roster size and full-game ownership.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mUIRecruitmentManager : MonoBehaviour
{
    public GameObject _Obj, _PopUp;
    public mCardUI _Card_Object_1, _Card_Object_2, _Card_Object_3;
    private mPlayerData _Last_Data_Generated_1, _Last_Data_Generated_2, _Last_Data_Generated_3;

    public static mUIRecruitmentManager instance;

    /// <summary>
    /// Reveal phases: isPreAnimating covers the first _PRE_ANIMATION_TIME seconds from _TIMER, then
    /// isAnimating starts the remaining cards one by one.
    /// </summary>
    private bool isPreAnimating, isAnimating, isComplete;
    private float _PIXEL_START, _TIMER;

    /// <summary>
    /// Cost that ClickCard charges; both pack paths set it to BRONZE_COST.
    /// </summary>
    private int _Selected_Cost;

    public static float _PRE_ANIMATION_TIME = 0.25f;
    public static float _ANIMATION_TIME = 0.3f;
    public static float _POST_ANIMATION_TIME = 0.25f;

    private float _Anim_Timer;
    private int _Anim_Card_Index;

    public doCardEffects _Card_Anim_1, _Card_Anim_2, _Card_Anim_3;

    public Color _Text_Color;
    public Text _Roster_Count;
    public Button _Bronze_Button;
    private int BRONZE_COST = 1000;

    private void Awake()
    {
        instance = this;
        // Starts with the pack screen and the popup hidden and the reveal flags cleared.
        Close();
    }

    public void Open()
    {
        // Setting the camera to the rarity camera. 
        Camera.main.transform.position = GameController.instance._Render_Camear_Single.position;
        Camera.main.transform.eulerAngles = GameController.instance._Render_Camear_Single.eulerAngles;
        FreshLaunchController.instance._Player_Object_1.gameObject.SetActive(false);

        // If the pack has not been chosen. 
        if (PlayerPrefs.GetInt("_GENERATED_PACK_CHOSEN", 0) == 0)
        {
            // Flag 0 means no pack is waiting for a choice, so the normal buy screen is shown with
            // a back button.
            _Obj.SetActive(true);

            // Back Bottom. 
            MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
            MainMenuController.instance._Control_Button.onClick.AddListener(() => mMenuTransitions.instance.RecruitManagerToTeam());
            Refresh();
        }
        // Not selected. 
        else
        {
            // Flag 1 means a pack was generated but no card taken, so the three players
            // GenerateNextData saved are reloaded from their keys.
            _Last_Data_Generated_1 = new mPlayerData();
            _Last_Data_Generated_1.LoadPlayerFromData("_GENERATED_PACK_1_");
            _Last_Data_Generated_2 = new mPlayerData();
            _Last_Data_Generated_2.LoadPlayerFromData("_GENERATED_PACK_2_");
            _Last_Data_Generated_3 = new mPlayerData();
            _Last_Data_Generated_3.LoadPlayerFromData("_GENERATED_PACK_3_");


            _Card_Object_1.PopulateCard(_Last_Data_Generated_1);
            _Card_Object_2.PopulateCard(_Last_Data_Generated_2);
            _Card_Object_3.PopulateCard(_Last_Data_Generated_3);

            _PopUp.SetActive(true);
            _Selected_Cost = BRONZE_COST;
            int _Temp = GameController.instance._Team_Data._Subs.Count;
            _Roster_Count.text = "CURRENT ROSTER: " + _Temp + "/" + mConstants._MAX_SUBS_ON_ROSTER;

            // The back button is left with no listener so a card has to be picked; ClickCard
            // restores it.
            MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
            InitAnimation();
        }


    }

    public void Refresh()
    {
        // Full Game: 
        if(mDataManager.instance.IsGameBought())
        {
            int _Temp = GameController.instance._Team_Data._Subs.Count;
            // A pack can be bought only while the roster is under mConstants._MAX_SUBS_ON_ROSTER;
            // at the cap the button is disabled and the label keeps its previous text.
            if (GameController.instance._Team_Data._Subs.Count < mConstants._MAX_SUBS_ON_ROSTER && mDataManager.instance.IsGameBought())
            {
                // Check Bronze: 
                if (mDataManager.instance.GetCoins() >= BRONZE_COST)
                {
                    _Bronze_Button.interactable = true;
                    _Roster_Count.text = "CURRENT ROSTER: " + _Temp + "/" + mConstants._MAX_SUBS_ON_ROSTER;
                }
                else
                {
                    _Bronze_Button.interactable = false;
                    _Roster_Count.text = "NEED MORE COINS";
                }
            }
            else
            {
                _Bronze_Button.interactable = false;
            }
        }
        // Non Full Game. 
        else
        {
            // Without the full game the button stays interactable and the label asks for the
            // purchase; ClickBackground sends such players to the shop.
            _Roster_Count.text = "PUCHASE FULL GAME";
            _Bronze_Button.interactable = true;
        }

        

        

        
    }

    public void Close()
    {
        _Obj.SetActive(false);
        _PopUp.SetActive(false);

        isPreAnimating = false;
        isAnimating = false;
        isComplete = false;
    }

    public void ClickBackground()
    {
        if(mDataManager.instance.IsGameBought())
        {
            // Window is open, therefore this click means nothing. 
            if (_PopUp.activeSelf || PlayerPrefs.GetInt("_GENERATED_PACK_CHOSEN", 0) == 1)
            {

            }
            // Window is closed, this click opens the window. 
            else
            {
                // The click does nothing while the popup is showing or a pack is pending (flag 1);
                // otherwise it opens a new pack.
                OpenPack();
            }
        }
        else
        {
            mUIShop.instance.Open();
        }
    }

    public void OpenPack()
    {
        // If they can add. 

        if(GameController.instance._Team_Data._Subs.Count < mConstants._MAX_SUBS_ON_ROSTER)
        {
            // Only roster room is checked here; coins are taken later, in ClickCard.
            GenerateNextData();
            InitAnimation();

            // Set the cost. 
            _Selected_Cost = BRONZE_COST;
        }
    }

    public void ClickCard(mCardUI _Selection)
    {
        int _New_Number = -1;

        // Draws jersey numbers from 0 to 99 until one matches no player from GetTeamData; if the
        // team wears 7 and 10, a draw of 7 is retried and a draw of 23 is kept.
        while (_New_Number == -1)
        {
            int _Temp_Num = Random.Range(0, 100);
            List<mPlayerData> _Team_Data_List = GameController.instance._Team_Data.GetTeamData();

            bool _Flag = false;

            for (int i = 0; i < _Team_Data_List.Count; i++)
            {
                if (_Temp_Num == _Team_Data_List[i]._Jersey_Number)
                {
                    _Flag = true;
                    break;
                }
            }

            if (!_Flag)
            {
                _New_Number = _Temp_Num;
            }
        }

        _Selection._Data._Jersey_Number = _New_Number;

        // The team is saved right after the add, before the coins are charged.
        GameController.instance._Team_Data.AddSubToRoster(_Selection._Data);
        mDataManager.instance.SaveTeamData();

        mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() - _Selected_Cost);
        MainMenuController.instance.RefreshCoins();

        _PopUp.SetActive(false);
        Refresh();

        // Clearing the flag makes the next Open show the buy screen instead of this pack.
        PlayerPrefs.SetInt("_GENERATED_PACK_CHOSEN", 0);

        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(() => mMenuTransitions.instance.RecruitManagerToTeam());

        _Obj.SetActive(true);


    }

    private void GenerateNextData()
    {
        _Last_Data_Generated_1 = mConstantStatGenerator.GenerateRandomPlayer(RollRarity());
        // Each player is saved under its own key prefix before the flag is set, so Open can
        // rebuild the same pack.
        _Last_Data_Generated_1.SavePlayerToDataEntry("_GENERATED_PACK_1_");
        _Last_Data_Generated_2 = mConstantStatGenerator.GenerateRandomPlayer(RollRarity());
        _Last_Data_Generated_2.SavePlayerToDataEntry("_GENERATED_PACK_2_");
        _Last_Data_Generated_3 = mConstantStatGenerator.GenerateRandomPlayer(RollRarity());
        _Last_Data_Generated_3.SavePlayerToDataEntry("_GENERATED_PACK_3_");

        _Card_Object_1.PopulateCard(_Last_Data_Generated_1);
        _Card_Object_2.PopulateCard(_Last_Data_Generated_2);
        _Card_Object_3.PopulateCard(_Last_Data_Generated_3);

        PlayerPrefs.SetInt("_GENERATED_PACK_CHOSEN", 1);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
    }

    private void InitAnimation()
    {
        _Obj.SetActive(false);
        _PopUp.SetActive(true);

        isPreAnimating = true;

        _TIMER = Time.time;
        isComplete = false;

        _Anim_Timer = 0f;
        _Anim_Card_Index = 0;

        _Card_Anim_1.Reset();
        _Card_Anim_2.Reset();
        _Card_Anim_3.Reset();

        // Only the first card starts now; Update starts the second and third.
        _Card_Anim_1.Begin();


        // Camera and player object are set as in Open, because OpenPack reaches this without going
        // through Open.
        Camera.main.transform.position = GameController.instance._Render_Camear_Single.position;
        Camera.main.transform.eulerAngles = GameController.instance._Render_Camear_Single.eulerAngles;
        FreshLaunchController.instance._Player_Object_1.gameObject.SetActive(false);
    }
    
    private int RollRarity()
    {
        int _Ret = 0;
        // Maps a draw from 0 to 999 to a rarity: 0 to 449 gives 0 (45%), 450 to 899 gives 1 (45%),
        // 900 to 965 gives 2 (6.6%), 966 to 992 gives 3 (2.7%), and 993 to 999 gives 4 (0.7%).
        int _Rand = Random.Range(0, 1000);

        if(_Rand < 450)
        {
            _Ret = 0;
        }
        else if( _Rand < 900)
        {
            _Ret = 1;
        }
        else if(_Rand < 966)
        {
            _Ret = 2;
        }
        else if(_Rand < 993)
        {
            _Ret = 3;
        }
        else
        {
            _Ret = 4;
        }


        return _Ret;
    }

    private void Update()
    {
        // If it is done pre-animating. 
        if (isPreAnimating && Time.time - _TIMER > _PRE_ANIMATION_TIME)
        {
            _TIMER = Time.time;
            isAnimating = true;
            isPreAnimating = false;
            
        }

        // If it is animating. 
        if(isAnimating)
        {
            _Anim_Timer = _Anim_Timer + Time.deltaTime;

            // Each 0.15 s step advances _Anim_Card_Index: step 1 starts card 2, step 2 starts card
            // 3, step 3 does nothing and step 4 ends the phase about 0.6 s in.
            if (_Anim_Timer >= .15f)
            {
                _Anim_Timer = 0f;
                _Anim_Card_Index += 1;

                if (_Anim_Card_Index == 1)
                {
                    _Card_Anim_2.Begin();
                }
                else if (_Anim_Card_Index == 2)
                {
                    _Card_Anim_3.Begin();
                }
                else if (_Anim_Card_Index == 4)
                {
                    isAnimating = false;

                }

            }
        }
        
    }
}
