/*
 * Runs one gameplay scene as a state machine over mGameState. It picks the active wolf, then shows
 * the help, mission, HUD, pause, game-over, level-complete and rate pages, and it routes taps and
 * named button callbacks by the current state. Awake must run before the others: it sets the
 * static Instance, restores the time scale and loads the level-up progress that Start and the HUD
 * read. Enemies passed to IncreaseLevelUpValue add points to the run score, the saved total and
 * the level-up meter, whose target doubles on each level-up. Ending a level schedules ads and, on
 * the water theme, the removal of colliders. Leaving the scene goes through LoadingScene, with the
 * next scene's name stored in GlobalVariables.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    /// <summary>
    /// Set to this object in Awake, so it holds whichever instance woke last.
    /// </summary>
    public static GamePlayManager Instance;


    [SerializeField]
    private GameObject mg_PlayerHitIndicator;

    [SerializeField]
    [Space(10)]
    private GameObject mg_HealthBar;
    [SerializeField]
    private GameObject mg_HungryBar;
    [SerializeField]
    private GameObject mg_ThirstyBar;
    [SerializeField]
    private GameObject mg_EnergyBar;
    [SerializeField]
    private GameObject mg_PauseButton;
    

    [Space(10)]
    private GameObject mg_InsUI;

    [SerializeField]
    private GameObject mg_HelpUI;

    [SerializeField]
    private GameObject mg_GamePlayUI;
    [SerializeField]
    private GameObject mg_Map;


    [SerializeField]
    private GameObject mg_GameOverUI;
    [SerializeField]
    private GameObject mg_LevelCompleteUI;
    [SerializeField]
    private GameObject mg_PauseUI;

    [SerializeField]
    private GameObject mg_LoadingPage;

    [SerializeField]
    private GameObject mg_RatePopUP;



    [HideInInspector]
    public GameObject mg_EatingButton;
    [HideInInspector]
    public GameObject mg_DrinkingWater;
    public GameObject mg_HitParticle;

    [Space(10)]
    public GameObject mg_EatUIHandler;
    public GameObject mg_EatProgressBar;


    [Space(20)]
    [SerializeField]
    private GameObject mg_Wolf1;
    [SerializeField]
    private GameObject mg_Wolf2;
    [SerializeField]
    private GameObject mg_Wolf3;
    [SerializeField]
    private GameObject mg_Wolf4;
    [SerializeField]
    private GameObject mg_Wolf5;

    [SerializeField]
    private GameObject mg_PlayScore;
    [SerializeField]
    private GameObject mg_LevelComScore;
    [SerializeField]
    private GameObject mg_TotalScore;
    /// <summary>
    /// Points scored in the current run. EnableGamePlayUI zeroes it on a fresh start but keeps it
    /// when play resumes from Pause.
    /// </summary>
    [SerializeField]
    private int i_Score;
    /// <summary>
    /// Saved total across runs, reloaded from PlayerPrefs each time the HUD is enabled and written
    /// back after every kill.
    /// </summary>
    [SerializeField]
    private int i_TotalScore;
    /// <summary>
    /// Progress toward the next wolf level, loaded in Awake. It is saved after each kill outside
    /// TimeTrail mode.
    /// </summary>
    public int mi_LevelUpValue;
    /// <summary>
    /// Points needed to level up: 100 on the first run, then doubled on each level-up (100, 200,
    /// 400 and so on).
    /// </summary>
    int mi_LevelTargetValue;

    [Space(10)]
    [SerializeField]
    private GameObject mg_LevelUpScoreText;
    [SerializeField]
    private GameObject mg_LevelUpProgressBar;

    [SerializeField]
    private GameObject mg_LevelUpParent;

    [SerializeField]
    private GameObject mg_LevelPlayer;
    /// <summary>
    /// Starts as InitialDelay. OnClickButton and OnButtonClickCallBack have no case for it, and
    /// Update skips the bar refresh, so input is ignored until a page sets a real state.
    /// </summary>
    public eGAME_STATE mGameState = eGAME_STATE.InitialDelay;
    
   
    private GameObject CinematicCameraObject;
    /// <summary>
    /// While true, Update spins the cinematic camera object.
    /// </summary>
    bool b_EnableCinematicEffect;

   #region UNITY_START
    void Awake()
    {
        // The time scale is global and survives scene loads. A previous scene may have left it at
        // 0 or 0.5, so it is reset here.
        Time.timeScale = 1.0f;
        Instance =this;
        mg_Map.SetActive(false);
        // Defaults are written only when the keys are absent, so stored progress from earlier
        // sessions is kept.
        if (!PlayerPrefs.HasKey(GlobalVariables.g_sCurrentLevelUpTargetValue))
        {
            PlayerPrefs.SetInt(GlobalVariables.g_sCurrentLevelUpTargetValue, 100);
        }
        if (!PlayerPrefs.HasKey(GlobalVariables.g_sCurrentLevelUpValue))
        {
            PlayerPrefs.SetInt(GlobalVariables.g_sCurrentLevelUpValue, 0);
        }
        mi_LevelUpValue = PlayerPrefs.GetInt(GlobalVariables.g_sCurrentLevelUpValue);
        mi_LevelTargetValue = PlayerPrefs.GetInt(GlobalVariables.g_sCurrentLevelUpTargetValue);
        // GameObject.Find only sees active objects, so these lookups depend on the Eat and
        // DrinkWater objects being active at wake time.
        mg_EatingButton = GameObject.Find("Eat");
        mg_DrinkingWater = GameObject.Find("DrinkWater");
        SetSelectedWolf();
    }


    void SetSelectedWolf()
     {
            // All four wolves are hidden first, so exactly one ends up active. Any selection value
            // other than 2, 3 or 4 falls back to the first wolf.
            mg_Wolf1.SetActive(false);
            mg_Wolf2.SetActive(false);
            mg_Wolf3.SetActive(false);
            mg_Wolf4.SetActive(false);
         switch (GlobalVariables.g_iCurrentWolfSelected)
         {
             case 1:
                 mg_Wolf1.SetActive(true);
                 mg_Wolf1.gameObject.name="Wolf";
                 break;
             case 2:
                 mg_Wolf2.SetActive(true);
                 mg_Wolf2.gameObject.name = "Wolf";
                 break;
             case 3:
                 mg_Wolf3.SetActive(true);
                 mg_Wolf3.gameObject.name = "Wolf";
                 break;
            case 4:
                 mg_Wolf4.SetActive(true);
                 mg_Wolf4.gameObject.name = "Wolf";
                 break;
             default:
                 mg_Wolf1.SetActive(true);
                 mg_Wolf1.gameObject.name = "Wolf";
                 break;


         }
        // Found before being deactivated, because GameObject.Find cannot return it once it is
        // inactive. StartCinematicEffect later reactivates it through this cached reference.
        CinematicCameraObject = GameObject.Find("CinematicObject");
        CinematicCameraObject.SetActive(false);
    }
    void Start()
    {
        SoundManager.mInstance.PlayBG1Sound(eSoundState.On);
        // Fills the bars once, before the state becomes Play and Update starts refreshing them
        // each frame.
        UpdateCharacterPropertiesDisplay();
        // Defers the choice of first page by 0.1 s.
        Invoke("ActicateAfterDelay", 0.1f);
        IntegerAdsManager.Instance.ShowPopupAd(GameState.GAME_PLAY);
        IntegerAdsManager.Instance.ShowAd(GameState.GAME_PLAY);
    }
    #endregion



    #region MINE
    void ActicateAfterDelay()
    {
        // Only the key's presence matters. The first session shows help and stores the key, and
        // later sessions skip help.
        if (!PlayerPrefs.HasKey("ShowInstruction"))
        {
            
            mg_LoadingPage.SetActive(false);
            PlayerPrefs.SetString("ShowInstruction", "true");
            EnableHelpPage();
           
        }
        else if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.TIMETRAIL)
        {
            // In TimeTrail the loading page stays up until EnableMissionPage hides it 0.1 s later.
            Invoke("EnableMissionPage", 0.1f);
        }
        else
        {
             
                mg_LoadingPage.SetActive(false);
                mg_HelpUI.SetActive(false);
                EnableGamePlayUI();
        } 
    }
    #endregion


    #region UPDATE
    void Update()
    {
        if (b_EnableCinematicEffect == true)
        {
            // Turns 35 degrees per second of scaled time. At the cinematic time scale of 0.5, that
            // is 17.5 degrees per real second.
            CinematicCameraObject.transform.Rotate(new Vector3(0, 35 * Time.deltaTime, 0), Space.World);
        }
        switch (mGameState)
        {
            case eGAME_STATE.InitialDelay:
                
                break;
            case eGAME_STATE.Play:
                // The bars track the character only in Play. In Pause, GameOver or the cinematic
                // they freeze at their last values.
                UpdateCharacterPropertiesDisplay();
                break;
        }
        // Runs every frame whatever the state. OnClickButton decides what a tap means.
        InputHandler();
    }


    void UpdateCharacterPropertiesDisplay()
    {
        // Each bar receives the available amount divided by the maximum, times 100, read from the
        // character's singleton.
        mg_HealthBar.GetComponent<GUIProgressBar>().mf_Percentage = ((CharacterControllerScript.Instance.mf_HealthAvaliable / CharacterControllerScript.Instance.mf_HealthMax) * 100);
        mg_HungryBar.GetComponent<GUIProgressBar>().mf_Percentage =(( CharacterControllerScript.Instance.mf_HungryAvaliable /CharacterControllerScript.Instance.mf_HungryMax)*100);
        mg_ThirstyBar.GetComponent<GUIProgressBar>().mf_Percentage = ((CharacterControllerScript.Instance.mf_ThirstyAvaliable / CharacterControllerScript.Instance.mf_ThirstyMax) * 100);
        mg_EnergyBar.GetComponent<GUIProgressBar>().mf_Percentage = ((CharacterControllerScript.Instance.mf_EnergyAvaliable / CharacterControllerScript.Instance.mf_EnergyMax) * 100);
    }

    void InputHandler()
    {
        // Only the first touch counts, and only its Began phase acts. Ended is matched but does
        // nothing.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    OnClickButton(touch.position);
                    break;
                case TouchPhase.Ended:                    
                    break;
            }
        }
    }


    //------------->>>>>> MENU BUTTON ACTION
    void OnClickButton(Vector3 touchPos)
    {
        switch (mGameState)
        {
            // In Instruction state a tap anywhere dismisses help. The mission page then goes
            // straight to play in free roam mode.
            case eGAME_STATE.Instruction:
                SoundManager.mInstance.PlayEffectsButton();
                EnableMissionPage();
                break;
            // A tap does nothing on the mission page. It closes only through the OkButton
            // callback.
            case eGAME_STATE.Mission:
           
                break;
            case eGAME_STATE.Play:
                // Hit-tests the tap against the pause button's screen rectangle, so a tap
                // elsewhere during play is ignored.
                if (mg_PauseButton.guiTexture.GetScreenRect().Contains(touchPos))
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnPauseClick();
                }
                break;
        }

    }
    public void StartCinematicEffect()
    {
        // No input or button case handles CinematicEffect, so taps and buttons do nothing and the
        // bars are not refreshed until StopCinematicEffect.
        mGameState = eGAME_STATE.CinematicEffect;
        b_EnableCinematicEffect = true;
        CinematicCameraObject.SetActive(true);
        Time.timeScale = 0.5f;
        // Invoke counts scaled time, so at a scale of 0.5 the 10.5 s delay lasts about 21 real
        // seconds.
        Invoke("StopCinematicEffect", 10.5f);
    }

    void StopCinematicEffect()
    {
        Time.timeScale = 1f;
        // Always returns to Play, whatever the state was before the cinematic started.
        mGameState = eGAME_STATE.Play;
        b_EnableCinematicEffect = false;
        CinematicCameraObject.SetActive(false);
    }
    public void EnableHelpPage()
    {
        mGameState = eGAME_STATE.Instruction;
        // Help is shown through its animations rather than SetActive. It is dismissed by the next
        // tap in Instruction state.
        mg_HelpUI.GetComponent<ButtonAnims>().CallAllAnims();
        DisableGamePlayUI();
        // The mission panel is hidden one short Invoke later, not in this call.
        Invoke("DisableMissionPage", 0.01f);
    }

    /// <summary>
    /// Free roam mode has no mission panel and goes straight to play. When called from Pause the
    /// state stays Pause, so the pause buttons keep working and every TargetChanger gets
    /// ChangeTargetNo.
    /// </summary>
    public void EnableMissionPage()
    {
        if (GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.FREE_ROAM)
        {
            mg_LoadingPage.SetActive(false);
            mg_HelpUI.SetActive(false);
            EnableGamePlayUI();
            return;
        }
        // TimeTrail path: the loading and help pages and the HUD are hidden so that only the
        // mission panel shows.
        mg_LoadingPage.SetActive(false);
        mg_HelpUI.SetActive(false);       

        DisableGamePlayUI();
        if (mGameState != eGAME_STATE.Pause)
        {
            mGameState = eGAME_STATE.Mission;
        }
        else if (mGameState == eGAME_STATE.Pause)
        {
            mg_InsUI.transform.position = new Vector3(0f, 0f, 0f);
           
        }
        if (mg_InsUI == null)
        {
            // When the field is unset, the mission panel is taken to be the first child of the
            // object named Level.
            mg_InsUI = GameObject.Find("Level").transform.GetChild(0).gameObject;
        }
        mg_InsUI.SetActive(true);
        // Each TargetChanger is refreshed only when this page is opened from Pause.
        if(mGameState == eGAME_STATE.Pause)
        {
            TargetChanger[] arrTargetChanger = FindObjectsOfType<TargetChanger>();
            for (int i = 0; i < arrTargetChanger.Length; i++)
            {
                arrTargetChanger[i].ChangeTargetNo();
            }
        }
    }
    void DisableMissionPage()
    {
        // Free roam has no mission panel, so there is nothing to hide.
        if (GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.FREE_ROAM)
        {
            return;
        }
        if (mg_InsUI == null)
        {
            mg_InsUI = GameObject.Find("Level").transform.GetChild(0).gameObject;
        }
        mg_InsUI.SetActive(false);
    }
    /// <summary>
    /// Every call sets the state to Play and reloads the total from PlayerPrefs. i_Score is zeroed
    /// except when play resumes from Pause.
    /// </summary>
    public void EnableGamePlayUI()
    {
        // Checked before the state is overwritten. This test is what separates resuming from a
        // fresh start.
        if (mGameState != eGAME_STATE.Pause)
        {
            i_Score = 0;
        }
        mGameState = eGAME_STATE.Play;
        mg_GamePlayUI.SetActive(true);
        mg_Map.SetActive(true);
        // Reloaded so the HUD starts from the total that IncreaseLevelUpValue last saved.
        i_TotalScore = PlayerPrefs.GetInt(GlobalVariables.g_sTotalPointsScored);
        mg_PlayScore.guiText.text = "" + i_Score;
        // The level-up HUD exists only in free roam mode and is hidden in every other mode.
        if (GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.FREE_ROAM)
        {
            if (mg_LevelUpScoreText)
            {
                // Shown as progress over target, for example 40/100.
                mg_LevelUpScoreText.guiText.text = mi_LevelUpValue.ToString() + "/" + mi_LevelTargetValue.ToString();
            }
            if (mg_LevelPlayer)
            {
                // The player's level shown is the stored wolf level, which IncreaseLevelUpValue
                // updates on each level-up.
                mg_LevelPlayer.guiText.text = "" + PlayerPrefs.GetInt(GlobalVariables.g_sCurrentWolfLevel);
            }
            LevelUpProgressBar();
        }
        else
        {
            mg_LevelUpScoreText.SetActive(false);
            mg_LevelUpProgressBar.SetActive(false);
            mg_LevelUpParent.SetActive(false);
        }
    }
    public void DisableGamePlayUI()
    {
        // Called whenever another page takes over the screen, so the HUD and map never overlap it.
        mg_GamePlayUI.SetActive(false);
        mg_Map.SetActive(false);

    }

    /// <summary>
    /// Ignored while paused, after level complete (rate pop-up included) or after game over, so a
    /// level ends only once. The ad follows at 1.6 s and the collider removal at 2.0 s of scaled time.
    /// </summary>
    public void EnableGameOverUI()
    {
        if (mGameState == eGAME_STATE.Pause || mGameState == eGAME_STATE.LevelComplete || mGameState == eGAME_STATE.RatePopUp || mGameState == eGAME_STATE.GameOver)
        {
            return;
        }
        SoundManager.mInstance.PlayEffects(eSounds.LevelFail);
        DisableGamePlayUI();
        // The state changes before the animations and Invokes, so any repeat call returns at the
        // guard above.
        mGameState = eGAME_STATE.GameOver;
        mg_GameOverUI.GetComponent<ButtonAnims>().CallAllAnims();
        Invoke("levelFailAdd", 1.6f);
        Invoke("DisbaleCollidersForAds", 2.0f);
    }
    void DisbaleCollidersForAds()
    {
        // Only the water theme is affected. Both the game-over and level-complete paths schedule
        // this.
        if (GlobalVariables.mGameTheme == eGAME_THEME.WATER)
        {
            Debug.Log("Disable Collider on LEvel Fail");
            GameObject Water = GameObject.Find("Quad");
            if (Water)
            {
                Destroy(Water.GetComponent<Collider>());
            }
            // Freezes the game. Awake in the next loaded scene restores a time scale of 1.
            Time.timeScale = 0;
            GameObject Islandterrain = GameObject.Find("Terrain");
            if (Islandterrain)
            {
                Destroy(Islandterrain.GetComponent<Collider>());
            }
        }
    }
    void levelFailAdd()
    {
        IntegerAdsManager.Instance.ShowPopupAd(GameState.LEVEL_FAIL);
        IntegerAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);

    }
    public void DisableGameOverUI()
    {
        mg_GameOverUI.GetComponent<ButtonAnims>().ReverseAll();
    }
    public void EnableLevelCompleteUI()
    {
        // Unlike EnableGameOverUI, this guard doesn't block LevelComplete or RatePopUp.
        if (mGameState == eGAME_STATE.Pause || mGameState == eGAME_STATE.GameOver)
        {
            return;
        }
        int iLevelplayed = GlobalVariables.g_iSelectedLevelForGamePlay;
        int iLevelEnabled = 0;
        int iTotalLevels = 0;
        
        Invoke("DisbaleCollidersForAds", 2.0f);
        SoundManager.mInstance.PlayEffects(eSounds.LevelUp);
        if (GlobalVariables.mGameTheme == eGAME_THEME.SNOW)
        {
            iLevelEnabled = PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1);
            iTotalLevels = GlobalVariables.g_iTotalLevelsInTheme1;
        }
        else if (GlobalVariables.mGameTheme == eGAME_THEME.WATER)
        {
            iLevelEnabled = PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2);
            iTotalLevels = GlobalVariables.g_iTotalLevelsInTheme2;
        }
        mg_LevelCompleteUI.GetComponent<ButtonAnims>().CallAllAnims();
        // The last level of a theme hides the NextLevel button. For example, finishing level 10 of
        // 10 hides it.
        if (iLevelplayed == iTotalLevels)
        {
            // The NextLevel button must be active here, because GameObject.Find cannot see
            // inactive objects, so the page is shown first.
            GameObject.Find("NextLevel").guiTexture.enabled = false;
        }
        // From here on the value is the next level's number.
        iLevelplayed++;
        
        // Unlocks the next level only if it exists and isn't already unlocked. For example, with
        // 10 levels, 4 enabled and level 4 played, level 5 is stored. Replaying level 2 stores
        // nothing.
        if (iLevelplayed <= iTotalLevels && iLevelplayed > iLevelEnabled)
        {
            if (GlobalVariables.mGameTheme == eGAME_THEME.SNOW)
            {
                PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1, iLevelplayed);
            }
            else if (GlobalVariables.mGameTheme == eGAME_THEME.WATER)
            {
                PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2, iLevelplayed);
            }
        }
      
        // Score texts move into place 0.5 s after the page animations start.
        Invoke("DisplayScore",0.5f);
        DisableGamePlayUI();
        mGameState = eGAME_STATE.LevelComplete;
        // Checks the next level's number, so the rate prompt can follow the completion of levels
        // 2, 5 and 8.
        if (iLevelplayed == 3 || iLevelplayed == 6 || iLevelplayed == 9)
        {
            CheckForRateCall();
        }
        Invoke("levelCOmpleteAdd", 1.8f);
    }
    void levelCOmpleteAdd()
    {
        IntegerAdsManager.Instance.ShowPopupAd(GameState.LEVEL_COMPLETE);
        IntegerAdsManager.Instance.ShowAd(GameState.LEVEL_COMPLETE);
    }
    void DisplayScore()
    {
        // Moves both score texts to viewport-relative positions (0 to 1) while keeping their
        // depth.
        mg_LevelComScore.transform.position = new Vector3(0.56f, 0.5f, mg_LevelComScore.transform.position.z);
        mg_TotalScore.transform.position = new Vector3(0.56f, 0.415f, mg_TotalScore.transform.position.z);
    }
    public void DisableLevelCompleteUI()
    {
        mg_LevelCompleteUI.GetComponent<ButtonAnims>().ReverseAll();
    }
    void CheckForRateCall()
    {
       
        // PlayerPrefs.GetInt returns 0 for missing keys. The prompt keeps appearing until the
        // player rates or cancels, while Later sets neither flag.
        if( (PlayerPrefs.GetInt("OnRateGameSuccess")==0)&&(PlayerPrefs.GetInt("OnRateCancelClic")==0))
        {
            Invoke("ShowRatePopUp",1.5f);
        }
    }

    void ShowRatePopUp()
    {
        mg_RatePopUP.GetComponent<ButtonAnims>().CallAllAnims();
                // While the state is RatePopUp, OnButtonClickCallBack answers only Rate, Later and
                // Cancel, so the level-complete buttons wait until the pop-up closes.
                mGameState = eGAME_STATE.RatePopUp;
    }
    void CloseRatePopUp()
    {
        // Returns to LevelComplete so that page's buttons respond again.
        mGameState = eGAME_STATE.LevelComplete;
        mg_RatePopUP.GetComponent<ButtonAnims>().ReverseAll();
    }
    void OnRateClick()
    {
        Application.OpenURL("market://details?id=com.example.game");
        // Stored so CheckForRateCall never offers the prompt again.
        PlayerPrefs.SetInt("OnRateGameSuccess", 1);
        CloseRatePopUp();
        
    }
    void OnLaterClick()
    {
       
        CloseRatePopUp();
    }
    void OnCancelClick()
    {
        PlayerPrefs.SetInt("OnRateCancelClic", 1);
        CloseRatePopUp();
    }

    public void IncreaseLevelUpValue(GameObject enemyObject)
    {
        // Requires an EnemyAI component on the object. The switch maps its type to points.
        eENEMY_TYPE enemyType = enemyObject.GetComponent<EnemyAI>().mEnemyType;
        int levelValue = 0;
        switch (enemyType)
        {
            case eENEMY_TYPE.Hen:
                levelValue = 8;
                break;
            case eENEMY_TYPE.Rabbit:
                levelValue = 14;
                break;
            case eENEMY_TYPE.Sheep:
                levelValue = 19;
                break;
            case eENEMY_TYPE.Bear:
                levelValue = 23;
                break;
            case eENEMY_TYPE.Dear_Attacking:
                levelValue = 29;
                break;
            case eENEMY_TYPE.Dear_RunningAway:
                levelValue = 26;
                break;
            case eENEMY_TYPE.Fox:
                levelValue = 33;
                break;
            case eENEMY_TYPE.Wolf:
                levelValue =37;
                break;
            case eENEMY_TYPE.Crocodile:
                levelValue = 15;
                break;
            case eENEMY_TYPE.Fish:
                levelValue = 3;
                break;
            case eENEMY_TYPE.Shark:
                levelValue = 13;
                break;
            case eENEMY_TYPE.Hippo:
                levelValue = 17;
                break;
            case eENEMY_TYPE.Rhino:
                levelValue = 45;
                break;
        }
        mi_LevelUpValue += levelValue;
        i_Score += levelValue;
        i_TotalScore += levelValue;
        mg_PlayScore.guiText.text = "" + i_Score;
        mg_LevelComScore.guiText.text = "" + i_Score;
        mg_TotalScore.guiText.text = "" + i_TotalScore;
        // The total is saved on every kill, not only when the level ends.
        PlayerPrefs.SetInt(GlobalVariables.g_sTotalPointsScored, i_TotalScore);
        if (GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.TIMETRAIL)
        {
            // TimeTrail scores points but never advances the level-up meter or saves it.
            return;
        }
        // Needs strictly more than the target. For example, with a target of 100 and 95 points, a
        // Rabbit adds 14 to reach 109. The surplus of 9 carries over, the level rises and the
        // target becomes 200. Reaching exactly 100 does not level up, and one kill gives at most
        // one level-up.
        if (mi_LevelUpValue > mi_LevelTargetValue)
        {
            mi_LevelUpValue = mi_LevelUpValue - mi_LevelTargetValue;
            if(mi_LevelTargetValue<0)
            {
                mi_LevelUpValue = 0;
            }
            CharacterControllerScript.Instance.mi_CharacterLevel++;
            PlayerPrefs.SetInt(GlobalVariables.g_sCurrentWolfLevel, CharacterControllerScript.Instance.mi_CharacterLevel);
            // Lets the character recompute its properties for the new level.
            CharacterControllerScript.Instance.SetAnimalPropertiesOnStart();
            mi_LevelTargetValue *= 2;
            PlayerPrefs.SetInt(GlobalVariables.g_sCurrentLevelUpTargetValue, mi_LevelTargetValue);
            if (mg_LevelPlayer)
            {
                mg_LevelPlayer.guiText.text = "" + PlayerPrefs.GetInt(GlobalVariables.g_sCurrentWolfLevel);   
            }

        }
        PlayerPrefs.SetInt(GlobalVariables.g_sCurrentLevelUpValue, mi_LevelUpValue);
        if (mg_LevelUpScoreText)
        {
            // Continuing the example, the text reads 9/200, and the bar below shows 4.5.
            mg_LevelUpScoreText.guiText.text = mi_LevelUpValue.ToString() + "/" + mi_LevelTargetValue.ToString();   
        }
        LevelUpProgressBar();
    }

    /// <summary>
    /// The float cast keeps the ratio from truncating. For example, 50/200 gives 25 rather than 0.
    /// </summary>
    void LevelUpProgressBar()
    {
        mg_LevelUpProgressBar.GetComponent<GUIProgressBar>().mf_Percentage = (((float)mi_LevelUpValue / mi_LevelTargetValue) * 100);
    }

    public void OnButtonClickCallBack(string sButtonName)
    {
        Debug.Log(sButtonName);
        // The same button name can mean different things by state, and states not listed here
        // ignore every button. LevelComplete expects RetryButton, while Pause and GameOver expect
        // Retry.
        switch (mGameState)
        {
            case eGAME_STATE.Mission:
                if (sButtonName == "OkButton")
                {
                    // The button is deactivated before the mission page closes. EnableGamePlayUI
                    // then starts a fresh run, because the state is Mission rather than Pause.
                    GameObject.Find("OkButton").SetActive(false);
                    SoundManager.mInstance.PlayEffectsButton();
                    DisableMissionPage();
                    EnableGamePlayUI();
                }
                break;
            case eGAME_STATE.Play:
                if (sButtonName == "Pause")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnPauseClick();
                }
                break;
            case eGAME_STATE.Pause:
                if (sButtonName == "Home")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnHome();
                }
                else if (sButtonName == "Retry")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnRetryClick();
                }
                else if (sButtonName == "MoreGames")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnMoreGames();
                }
                else if (sButtonName == "Sound")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    // Sound toggling is delegated to a mute component on this same GameObject.
                    GetComponent<mute>().ChangeSound();
                }
                else if (sButtonName == "ClosePause")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnPauseClose();
                }
                break;
            case eGAME_STATE.GameOver:
                if (sButtonName == "Home")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnHome();
                }
                else if (sButtonName == "Retry")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnRetryClick();
                }
                else if (sButtonName == "MoreGames")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnMoreGames();
                }
                break;
            case eGAME_STATE.LevelComplete:
                if (sButtonName == "Home")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnHome();
                }
                else if (sButtonName == "RetryButton")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnRetryClick();
                }
                else if (sButtonName == "MoreGames")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnMoreGames();
                }
                else if (sButtonName == "NextLevel")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    OnNextLevelClick();
                }
                else if (sButtonName == "Share")
                {
                    SoundManager.mInstance.PlayEffectsButton();
                    IntegerAdsManager.Instance.Share();
                }
                break;
            case eGAME_STATE.RatePopUp:
                // The rate pop-up buttons play no click sound, unlike the other pages.
                if (sButtonName == "Rate")
                {
                    OnRateClick();
                }
                else if (sButtonName == "Later")
                {
                    OnLaterClick();
                }
                else if (sButtonName == "Cancel")
                {
                    OnCancelClick();
                }
                break;
        }
    }
   #endregion

    #region PLAYER HIT

    public void OnPlayerHitBloodIndicator()
    {  
        // The red overlay fades up to alpha 0.25 over 0.25 s, then a second tween starting at 0.3
        // s fades it back to 0 over 0.2 s, so the flash lasts about half a second.
        iTween.FadeTo(mg_PlayerHitIndicator, iTween.Hash("a", 0.25f, "time", 0.25f,"easetype", iTween.EaseType.linear));
        iTween.FadeTo(mg_PlayerHitIndicator, iTween.Hash("a", 0, "time", 0.2f,"delay",0.3f, "easetype", iTween.EaseType.linear));
    }
   #endregion


    #region GAME OVER BUTTON ACTION

    void OnPauseClick()
    {
        // The state must be Pause before EnableMissionPage runs, so that it keeps Pause and
        // refreshes the TargetChangers.
        mGameState = eGAME_STATE.Pause;
        DisableGamePlayUI();
        mg_PauseUI.GetComponent<ButtonAnims>().CallAllAnims();
        if (GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.TIMETRAIL)
        {
            EnableMissionPage();
            
        }
    }

    void OnPauseClose()
    {
        if (GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.TIMETRAIL)
        {
            DisableMissionPage();
        }
        mg_PauseUI.GetComponent<ButtonAnims>().ReverseAll();
        // Gives the reverse animations 0.25 s. The state is still Pause until EnableGamePlayUI
        // runs, so the pause buttons keep working meanwhile and the run score is kept.
        Invoke("EnableGamePlayUI", 0.25f);
    }
    void OnRetryClick()
    {
        Debug.Log("Retry -- ");
        if (GlobalVariables.mGameTheme == eGAME_THEME.SNOW)
        {
            GlobalVariables.g_sSceneToBeLoaded = "Snow_Theme";
        }
        else if (GlobalVariables.mGameTheme == eGAME_THEME.WATER)
        {
             GlobalVariables.g_sSceneToBeLoaded = "Water_Theme";
        }
        // LoadingScene reads g_sSceneToBeLoaded and loads it after its own delay. For themes other
        // than SNOW and WATER, the previous scene name is left unchanged.
        Application.LoadLevel("LoadingScene");
    }
    void OnNextLevelClick()
    {
        int iTotalLevelEnabled = 0;
        if (GlobalVariables.mGameTheme == eGAME_THEME.SNOW)
        {
            iTotalLevelEnabled = PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1);
        }
        else if (GlobalVariables.mGameTheme == eGAME_THEME.WATER)
        {
           iTotalLevelEnabled = PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2);
        }
        // Advances only when a higher level is already unlocked. For example, with level 10 played
        // and 10 enabled, the click does nothing.
        if (GlobalVariables.g_iSelectedLevelForGamePlay < iTotalLevelEnabled)
        {
            GlobalVariables.g_iSelectedLevelForGamePlay++;
            if (GlobalVariables.mGameTheme == eGAME_THEME.SNOW)
            {
                GlobalVariables.g_sSceneToBeLoaded = "Snow_Theme";
            }
            else if (GlobalVariables.mGameTheme == eGAME_THEME.WATER)
            {
                GlobalVariables.g_sSceneToBeLoaded = "Water_Theme";
            }
            Application.LoadLevel("LoadingScene");
        }
        
    }
    void OnMoreGames()
    {
         Debug.Log("MoreGames");
        IntegerAdsManager.Instance.ShowMoreGames();
    }
    void OnHome()
    {
        Debug.Log("Home ");
        // Goes back to the menu through the same loading scene.
        GlobalVariables.g_sSceneToBeLoaded = "MenuScene";
        Application.LoadLevel("LoadingScene");
    }
    #endregion
}
