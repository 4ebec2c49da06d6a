/*
 * Runs the main menu scene. On the first load since the app started, it plays a timed intro; on
 * any later load, it snaps the wolf and camera straight to their resting pose. Taps on 3D
 * colliders are raycast in Update, and GUI button names arrive through OnButtonClickCallBack; both
 * are routed by mPageSelected. Each page change sets mPageSelected, points MenuPageCameraScript at
 * the page, and plays or reverses a ButtonAnims set. Play leads to mode selection. Time trial then
 * goes theme, level, wolf, while free roam goes straight to wolf. Progress lives in PlayerPrefs,
 * and purchases are started through GoogleIAB, with callBAckOnStoreSuccess refreshing the current
 * page afterwards.
 */
using System.Timers;
using UnityEngine;

public class MenuHandlerScript : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so this public static reference points at the most recently awakened menu
	/// handler.
	/// </summary>
	public static MenuHandlerScript Instance;
	/// <summary>
	/// Page currently on screen. Both input paths switch on it, so every open or close must update
	/// it, otherwise taps and button names reach the wrong page's handlers.
	/// </summary>
	public ePAGE mPageSelected ;
	/// <summary>
	/// Theme picked on the theme page. It stays MENU until OnThemeSelect runs, so on the free roam
	/// path the level lookups fall through to their default values.
	/// </summary>
	eGAME_THEME mTheme = eGAME_THEME.MENU;

	public GameObject mg_MenuWolf;

	[SerializeField]
	[Space(10)]
	Animation ma_MenuWolfAnimation;
	[SerializeField]
	AnimationClip c_RunAniamtion;
	[SerializeField]
	AnimationClip c_JumpAniamtion;

	GameObject g_CameraObj;


	[Space(10)]
	//menu Page
	[SerializeField]
	ButtonAnims s_SettingsAnim;
	[SerializeField]
	ButtonAnims s_StoreAnim;
	[SerializeField]
	ButtonAnims s_ThemeAnim;
	[SerializeField]
	ButtonAnims s_ModeAnim;
	[SerializeField]
	ButtonAnims s_LevelAnim;
	[SerializeField]
	ButtonAnims s_WolfAnim;
	[SerializeField]
	ButtonAnims s_WolfUnlockPopUp;
	[SerializeField]
	ButtonAnims s_LevelUnlockPopUp;
	[SerializeField]
	ButtonAnims s_MenuPage;

	/// <summary>
	/// Visit counters kept in PlayerPrefs under "UnlockCallCount_Levels" and
	/// "UnlockCallCount_Wolfs". Each visit to a page with locked content adds one, and every third
	/// visit shows the unlock popup.
	/// </summary>
	int mi_LevelUnlockPopUpCount ;
	int mi_WolfUnlockPopUpCount ;

	[SerializeField]GameObject g_PrevButton;
	[SerializeField]GameObject g_NextButton;
	[SerializeField]GameObject g_WolfTitle;
	[SerializeField]GameObject g_BuyBase;
	/// <summary>
	/// Indexed by wolf number minus 2, so entry 0 belongs to wolf 2; g_WolfName below is indexed by
	/// wolf number minus 1.
	/// </summary>
	[SerializeField]Texture[] g_WolfUnlock ;
	[SerializeField]Texture[] g_WolfName;
	[SerializeField]GameObject g_NoAdsMenuBtn;

	[SerializeField]
	GameObject[] g_LevelLocks;


	/// <summary>
	/// Static, so it keeps its value across reloads of this scene. It is 1 only on the first load,
	/// and Start increments it, so every later load skips the intro.
	/// </summary>
	static int mi_IsFromQuit = 1;

	[SerializeField]
	GameObject g_Wolf1, g_Wolf2,g_Wolf3,g_Wolf4;

	[SerializeField]
	GameObject g_SoundManager ;

	[SerializeField]
	GUITexture _LevelUnlockBtn;
	[SerializeField]
	GUITexture _WolfUnlockBtn;

	bool menuWolfSelection;


	// Unity Functions  


	void Awake()
	{
		Instance = this;
		// Invoke timers run on scaled time, so the scale is reset to 1; otherwise the intro
		// schedule in Start would stretch or stall if a previous scene left time scaled.
		Time.timeScale = 1.0f;


		GlobalVariables.mGameTheme = eGAME_THEME.MENU;
		// Each progress key is written only when absent, so a first run gets level 1 in both
		// themes, wolf level 1 and one enabled wolf, while existing saves are left alone.
		if(!PlayerPrefs.HasKey(GlobalVariables.g_sTotalLevelEnabledInTheme1))
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1,1);
		}
		if(!PlayerPrefs.HasKey(GlobalVariables.g_sTotalLevelEnabledInTheme2))
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2,1);
		}

		if(!PlayerPrefs.HasKey(GlobalVariables.g_sCurrentWolfLevel))
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sCurrentWolfLevel,1);
		}
		if(!PlayerPrefs.HasKey(GlobalVariables.g_sEnabledWolf))
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sEnabledWolf,1);
		}

		// Unlike the keys above, the enabled theme count is overwritten with the total on every
		// load.
		PlayerPrefs.SetInt(GlobalVariables.g_sEnabledTheme,GlobalVariables.g_iTotalThemes);

		// The carousel always starts on wolf 1 when the menu loads; the Next and Prev switches and
		// EnableForSelectedWolf only handle 1 to 4.
		GlobalVariables.g_iCurrentWolfSelected = 1;

		// The main camera is cached once because the intro and the camera handoff reparent and
		// move this same object.
		g_CameraObj = Camera.main.gameObject;

		// Raycast input stays off until OnJumpAnimationComplete, or the return path in Start,
		// turns it on.
		GlobalVariables.g_bMenuTouch = false ;

		// On a return to the menu the spline-driven intro must not run, otherwise the wolf and
		// camera would move away from the pose OnEntryAnimationCancelled sets.
		if(mi_IsFromQuit != 1)
		{
			mg_MenuWolf.GetComponent<SplineController>().enabled = false;
			mg_MenuWolf.GetComponent<SplineInterpolator>().enabled = false;

			g_CameraObj.GetComponent<SplineController>().enabled = false;
			g_CameraObj.GetComponent<SplineInterpolator>().enabled = false;
		}



	}

	void UnlockDatas()
	{
		PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1,GlobalVariables.g_iTotalLevelsInTheme1);
		PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2,GlobalVariables.g_iTotalLevelsInTheme2);
		PlayerPrefs.SetInt(GlobalVariables.g_sEnabledWolf,GlobalVariables.g_iTotalWolfCharacters);
	}


	// Use this for initialization
	void Start () 
	{
		// The flag is checked before the intro so a hidden no-ads button is not shown by the menu
		// animations.
		CheckForNoAdsVisibility();

		// GetInt returns 0 for a missing key, so both counters start at 0 on a first run.
		mi_LevelUnlockPopUpCount = PlayerPrefs.GetInt("UnlockCallCount_Levels");
		mi_WolfUnlockPopUpCount = PlayerPrefs.GetInt("UnlockCallCount_Wolfs");

		// First-load intro, timed from Start: the camera handoff happens at 8 s, the jump clip at
		// 11.5 s, the menu buttons at 12 s, and idle plus input at 13.2 s. Input only opens in
		// OnJumpAnimationComplete, so taps before 13.2 s are ignored.
		if(mi_IsFromQuit == 1)
		{
			SoundManager.mInstance.PlayEnviSound(4.0f);
			Invoke("JumpAfterMovement",8.0f);
			Invoke("EnableJumpAniamtion",11.5f);
			Invoke("OnJumpAnimationComplete",13.200f);
			Invoke("enableMenuPage",12.0f);
			// Moves the static past 1 so any reload of the menu takes the else branch.
			mi_IsFromQuit ++;
		}
		else
		{
			// Return path: music and buttons come on at once, and OnEntryAnimationCancelled places
			// the wolf and camera as if the intro had finished.
			SoundManager.mInstance.PlayBG1Sound(eSoundState.On);
			enableMenuPage();
			mPageSelected = ePAGE.Menu;
			GlobalVariables.g_bMenuTouch = true ;
			OnEntryAnimationCancelled();
		}

	}

	void CheckForNoAdsVisibility()
	{
		// Only hides the button; nothing in this class shows it again once the key reads "true".
		if(PlayerPrefs.GetString("noads") == "true")
		{
			g_NoAdsMenuBtn.guiTexture.enabled = false ;
		}
	}

	void enableMenuPage()
	{
			// The visibility check is repeated here because the menu page reappears after every
			// sub-page closes.
			CheckForNoAdsVisibility();
			s_MenuPage.CallAllAnims();
			// DisableMenuPage switches the no-ads button effect off; it is restored 0.75 s after
			// the menu animations start.
			Invoke("EnableButtonAnimaForNoAds",0.75f);
	}

	void EnableButtonAnimaForNoAds()
	{
		if(!g_NoAdsMenuBtn.GetComponent<BtnEffect>().enabled)
		{
			g_NoAdsMenuBtn.GetComponent<BtnEffect>().enabled = true;
		}
	}

	void DisableMenuPage()
	{

			// The no-ads effect is disabled before the reverse so it does not keep running while
			// the buttons leave.
			g_NoAdsMenuBtn.GetComponent<BtnEffect>().enabled = false;
			s_MenuPage.ReverseAll();
	
	}



	void WolfRunanimation()
	{
		iTween.MoveTo(g_CameraObj,iTween.Hash("path",iTweenPath.GetPath("CameraPath1"),"time",5.0f,"orienttopath",true,"delay",0f,
		                                      "easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","EnableCameramove"));
		iTween.MoveTo(mg_MenuWolf,iTween.Hash("path",iTweenPath.GetPath("Wolf MenuPath"),"time",5f,"orienttopath",true,
		                                      "delay",4.75f,"oncompletetarget",this.gameObject,"oncomplete",
		                                      "OnJumpAnimationComplete","easetype",iTween.EaseType.linear));

		Invoke("JumpAfterMovement",7.0f);
	}



	public void EnableCameramove()
	{
		// Parenting makes the camera follow the wolf; JumpAfterMovement detaches it again.
		g_CameraObj.transform.parent = mg_MenuWolf.transform;
	}

	/// <summary>
	/// Reached by the 8 s timer in the intro. It frees the camera, hands it to MenuPageCameraScript
	/// and starts the menu music.
	/// </summary>
	public void JumpAfterMovement()
	{
		g_CameraObj.transform.parent = null;
		MenuPageCameraScript.Instance.mb_StartCameraAnimation = true;
		MenuPageCameraScript.Instance.InitialCameraCallBack();
		SoundManager.mInstance.PlayBG1Sound(eSoundState.On);
	}

	void EnableJumpAniamtion()
	{
		ma_MenuWolfAnimation.CrossFade(c_JumpAniamtion.name);
		// At 0.23 speed the clip plays about 4.3 times slower than authored (1 / 0.23 ≈ 4.35).
		ma_MenuWolfAnimation[c_JumpAniamtion.name].speed = 0.23f;
	}

	/// <summary>
	/// Puts the wolf at a fixed position facing 130 degrees of yaw, asks the camera script for its
	/// matching pose, then runs the same completion step as the intro, so both entry paths end in
	/// the same state.
	/// </summary>
	void OnEntryAnimationCancelled()
	{
		MenuPageCameraScript.Instance.mb_StartCameraAnimation = true;
		MenuPageCameraScript.Instance.InitialCameraCallBack();
		mg_MenuWolf.transform.eulerAngles = new Vector3(0,130,0);
		mg_MenuWolf.transform.position = new Vector3(556.29f,5.175189f,322.6224f);
		MenuPageCameraScript.Instance.SetCameraPosOnCancelled();
		OnJumpAnimationComplete();

	}

	/// <summary>
	/// Final step of both entry paths: the idle animation runs, the page is Menu and raycast input
	/// opens.
	/// </summary>
	public void OnJumpAnimationComplete()
	{
		mg_MenuWolf.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = true;
		mPageSelected = ePAGE.Menu;
		GlobalVariables.g_bMenuTouch = true ;
	}



	// Update is called once per frame
	void Update () 
    {
		// Only this raycast path is gated; OnButtonClickCallBack does not check the flag.
		if(!GlobalVariables.g_bMenuTouch)
		{
			return;
		}

		// Only the first touch, and only in its Began phase, is used, so a held finger triggers
		// one action.
		if(Input.touchCount > 0)
		{
			Touch lTouch = Input.touches[0];
			if(lTouch.phase==TouchPhase.Began)
			{
				InputHandler(lTouch.position);
			}
		}
	}




	// input Function 

	void InputHandler(Vector3 touchPos)
	{
		// Menu and WolfSelection share the raycast handler; world taps on every other page are
		// ignored.
		switch(mPageSelected)
		{
		case ePAGE.Menu:

			MenuPageTouch(touchPos);
			break;

		case ePAGE.WolfSelection :
			MenuPageTouch(touchPos);
			break;
		}
	}


	void MenuPageTouch(Vector3 touchPos)//Sub Menu of Menu page like settings page
	{
		RaycastHit hit;
		// Casts up to 1000 units and matches the hit collider's GameObject name, so these names
		// must match the scene objects exactly.
		Ray ray = Camera.main.ScreenPointToRay(touchPos);
		if(Physics.Raycast(ray, out hit, 1000))
		{
			if(hit.collider.gameObject.name == "SettingsButton")   // Setting Button
			{
				// Settings, Store and Play stop the idle animation and disable raycast input,
				// because those pages are driven only by OnButtonClickCallBack; their close
				// handlers restore both.
				mg_MenuWolf.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
				SoundManager.mInstance.PlayEffectsButton();
				Debug.Log("Settings Click");
				DisableMenuPage();
				GlobalVariables.g_bMenuTouch = false ;
				OnSettingsClick();
			}
			else if(hit.collider.gameObject.name == "StoreButton") // Store Button
			{
				mg_MenuWolf.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
				SoundManager.mInstance.PlayEffectsButton();

				Debug.Log("Store Click");
				DisableMenuPage();
				GlobalVariables.g_bMenuTouch = false ;
				OnStoreClick();
			}
			else if(hit.collider.gameObject.name == "MoreGamesButton") // More Games Button
			{
				SoundManager.mInstance.PlayEffectsButton();

				MoreGames();
			}
			else if(hit.collider.gameObject.name == "Play" )			// Play Button
			{
				mg_MenuWolf.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
				SoundManager.mInstance.PlayEffectsButton();
				GlobalVariables.g_bMenuTouch = false ;
				OnPlayClick();
				DisableMenuPage();

			}
			else if(hit.collider.gameObject.name == "SelectWolfCollider")	// Select Wolf Button
			{
				// Reachable from the menu and from wolf selection; OnWolfSelect refuses locked
				// wolves.
				SoundManager.mInstance.PlayEffectsButton();
				OnWolfSelect();
			}
		}
	}

	//Pop up Buttons  Callback Function

	public void OnButtonClickCallBack(string sButtonName)
	{
		// The same button name means different things per page ("Back", "Buy", "MoreGames"), so
		// mPageSelected decides the action; unknown names are ignored.
		switch(mPageSelected)
		{
		case ePAGE.Menu:
		{
			if(sButtonName =="NoAds")
			{
				OnRemoveAds();
			}
		}
			break;


		case ePAGE.Settings:
		{
			Debug.Log(sButtonName);
			
			if(sButtonName == "Home" )
			{
				SoundManager.mInstance.PlayEffectsButton();
				OnSettingsClose();
			}
			else if(sButtonName == "Promo")
			{
				SoundManager.mInstance.PlayEffectsButton();
				IntegerAdsManager.Instance.ShowPromoPopup("Enter Promo Code to unlock all Levels and Buses, worth $5.99");
			}
			else if(sButtonName == "MoreGames")
			{
				SoundManager.mInstance.PlayEffectsButton();
				MoreGames();
			}
			else if(sButtonName == "Sound")
			{
				SoundManager.mInstance.PlayEffectsButton();
				// Uses the mute component on this same GameObject.
				GetComponent<mute>().ChangeSound();
			}
			
		}
			break;
			
		case ePAGE.Store:
		{
			if(sButtonName == "Home")
			{
				SoundManager.mInstance.PlayEffectsButton();
				OnStoreClose();
			}
			else if(sButtonName == "MoreGames")
			{
				SoundManager.mInstance.PlayEffectsButton();
				MoreGames();
			}
			else if(sButtonName == "Buy1")
			{
				SoundManager.mInstance.PlayEffectsButton();
				Debug.Log("Buy  -1");
				// Only starts the purchase; the page is refreshed later in callBAckOnStoreSuccess.
				GoogleIAB.purchaseProduct ("com.example.wolfsimulatorextreme.noads");
			}
			else if(sButtonName == "Buy2")
			{
				SoundManager.mInstance.PlayEffectsButton();
				Debug.Log(" Buy  -2");
				GoogleIAB.purchaseProduct ("com.example.wolfsimulatorextreme.unlockallwolves");
			}
			else if(sButtonName == "Buy3")
			{	
				SoundManager.mInstance.PlayEffectsButton();
				Debug.Log(" Buy  -3");
				GoogleIAB.purchaseProduct ("com.example.wolfsimulatorextreme.unlockallwolvesandlevels");
			}
		}
			break;
			
		case ePAGE.ModeSelection:
		{
			if(sButtonName == "Back")
			{
				// Back from modes returns to the menu, restoring its buttons and the idle
				// animation that Play turned off.
				enableMenuPage();
				mg_MenuWolf.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = true;
				SoundManager.mInstance.PlayEffectsButton();
				OnModeClose();
			}
			else if(sButtonName == "MoreGames")
			{
				MoreGames();
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if(sButtonName == "TimeTrail")
			{
				OnModeSelect(eGAMEPLAY_MODE.TIMETRAIL);
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if(sButtonName == "FreeRoam")
			{
				OnModeSelect(eGAMEPLAY_MODE.FREE_ROAM);
				SoundManager.mInstance.PlayEffectsButton();
			}
		}
			break;


		case ePAGE.ThemeSelection :
		{
			if(sButtonName == "Back")
			{
				enableMenuPage();
				OnThemeClose();
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if(sButtonName == "MoreGames")
			{
				MoreGames();
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if( sButtonName == "Snow")
			{
				OnThemeSelect(eGAME_THEME.SNOW);
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if(sButtonName == "Water")
			{
				OnThemeSelect(eGAME_THEME.WATER);
				SoundManager.mInstance.PlayEffectsButton();
			}
		}
			break;

		case ePAGE.WolfSelection:
		{
			if(sButtonName == "Back")
			{
				// Stops the unlock button's pulse before leaving; EnableAnimationForUnlockWolfs
				// turns it on again later.
				_WolfUnlockBtn.GetComponent<BtnEffect>().enabled = false;
				OnWolfSelectClose();
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if(sButtonName == "MoreGames")
			{
				MoreGames();
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if( sButtonName == "Next")
			{
				OnNextWolfClick();
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if(sButtonName == "Prev")
			{
				OnPreviousWolfClick();
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if(sButtonName == "UnlockAllWolf")
			{
				OnWolfUnlockClick();
			}
		}
			break;


		case ePAGE.LevelSelection:
		{
			if(sButtonName =="MoreGames")
			{
				MoreGames();
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if( sButtonName == "Back")
			{
				// Same reason as the wolf page: the pulse is switched off here and re-enabled by
				// EnableAnimationForUnlockLevels on the next visit.
				_LevelUnlockBtn.GetComponent<BtnEffect>().enabled = false;
				OnLevelSelectClose();
				SoundManager.mInstance.PlayEffectsButton();
			}
			else if(sButtonName == "UnlockAllLevels")
			{
				OnLevelUnlockButtonClick();
			}
				
		}
			break;

		case ePAGE.LevelUnlockPopUp:
		{
			// Both popup actions end in OnCloseLevelSelectionPopUpClick, which reverses the popup
			// and sets the page back to LevelSelection.
			if(sButtonName == "Close")
			{
				OnCloseLevelSelectionPopUpClick();
			}
			else if(sButtonName == "Buy")
			{
				OnLevelUnlockButtonClick();
			}
		
		}
		break;

		case ePAGE.WolfUnlockPopUp:
		{
			if(sButtonName == "Close")
			{
				OnCloseWolfUnlockPopUp();
			}
			else if(sButtonName == "Buy")
			{
				OnWolfUnlockClick();
			}
			
		}
		break;
		}
	}

	void EnableAnimationForUnlockLevels() //Level and Wolf Unclock buttion will enable after the animations
	{
		// Invoked 0.75 s after the level page's animations start, so the pulse begins after the
		// page starts appearing.
		if(!_LevelUnlockBtn.GetComponent<BtnEffect>().enabled)
		{
			_LevelUnlockBtn.GetComponent<BtnEffect>().enabled = true;
		}
	}

	void EnableAnimationForUnlockWolfs()
	{
		// Invoked 2.5 s after a level is picked, by which time the wolf page has been opened.
		if(!_WolfUnlockBtn.GetComponent<BtnEffect>().enabled)
		{
			_WolfUnlockBtn.GetComponent<BtnEffect>().enabled = true;
		}
	}

	void SetButtonStatus()
	{
	}

	#region  MenuSpecificCalls
	//Menu Page
	void MoreGames()
	{
		Debug.Log("More Games Click");
		// Shared by the menu and every sub-page that has a MoreGames button.
		IntegerAdsManager.Instance.ShowMoreGames();
	}

	void OnPlayClick()
	{
		// Play opens mode selection, not a level directly.
		OnModeClick();
	}
	//Settings
	void OnSettingsClick()
	{
		// Every open/close pair below follows this pattern: set the page, retarget the camera,
		// then play or reverse its ButtonAnims. The close side also brings back the menu page.
		mPageSelected = ePAGE.Settings;
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.Settings);
		s_SettingsAnim.CallAllAnims();
	}
	void OnSettingsClose()
	{
		// Undoes what the Settings tap turned off; g_bMenuTouch returns only through later paths
		// that set it.
		mg_MenuWolf.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = true;
		enableMenuPage();
		mPageSelected = ePAGE.Menu;
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.Menu);
		s_SettingsAnim.ReverseAll();
	}
	//Store
	void OnStoreClick()
	{
		mPageSelected = ePAGE.Store;
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.Store);
		s_StoreAnim.CallAllAnims();
	}
	void OnStoreClose()
	{
		mg_MenuWolf.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = true;
		enableMenuPage();
		mPageSelected = ePAGE.Menu;
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.Menu);
		s_StoreAnim.ReverseAll();
	}
	// Mode Select
	void OnModeClick()
	{
		mPageSelected = ePAGE.ModeSelection;
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.ModeSelection);
		s_ModeAnim.CallAllAnims();
	}
	void OnModeClose()
	{
		mPageSelected = ePAGE.Menu;
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.Menu);
		s_ModeAnim.ReverseAll();
	}
	void OnModeSelect(eGAMEPLAY_MODE mMode)
	{
		// The mode is stored globally before routing. Time trial goes through theme and level;
		// free roam skips straight to wolf selection.
		GlobalVariables.mGamePlayMode = mMode;
		OnModeClose();
		if(mMode==eGAMEPLAY_MODE.TIMETRAIL)
		{
			OnThemeClick();
		}
		else
		{
			OnWolfSelectClick();
		}
	}
	//Theme Select
	void OnThemeClick()
	{
		mPageSelected = ePAGE.ThemeSelection;
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.ThemeSelection);
		s_ThemeAnim.CallAllAnims();
	}
	void OnThemeClose()
	{
		mPageSelected = ePAGE.Menu;
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.Menu);
		s_ThemeAnim.ReverseAll();

	}
	void OnThemeSelect(eGAME_THEME mSelectedTheme)
	{
		// Kept only in this class until OnWolfSelect copies it into GlobalVariables.
		mTheme = mSelectedTheme;
		Debug.Log("Selected -= "+mTheme);
		OnThemeClose();
		OnLevelSelectClick();
	
	}
	//Level Select
	void OnLevelSelectClick()
	{
		// For a theme other than SNOW or WATER these defaults stay, so only the first level is
		// open and, with a total of 0, the unlock button is hidden. Example: with 3 levels enabled
		// and 10 overlays, indices 3 to 9 (levels 4 to 10) get the lock.
		int i_LevelsEnabled = 1;
		int i_TotalLevelCount = 0;
		if(mTheme == eGAME_THEME.SNOW)
		{
			i_LevelsEnabled = PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1);
			i_TotalLevelCount = GlobalVariables.g_iTotalLevelsInTheme1; 
		}
		else if(mTheme == eGAME_THEME.WATER)
		{
			i_LevelsEnabled = PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2);
			i_TotalLevelCount = GlobalVariables.g_iTotalLevelsInTheme2; 
		}

		// Shows the lock overlay of each level exactly when it is locked in the chosen theme.
		for (int i = 0; i < g_LevelLocks.Length; i++) 
		{
			g_LevelLocks[i].guiTexture.enabled = i >= i_LevelsEnabled;
		}

		mPageSelected = ePAGE.LevelSelection;
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.LevelSelection);
		s_LevelAnim.CallAllAnims();
		// The unlock button and visit counter only apply while some level is locked. The counter
		// is saved on every visit; going from 2 to 3 gives 3 % 3 == 0 and shows the popup.
		if(i_LevelsEnabled < i_TotalLevelCount)
		{
			_LevelUnlockBtn.guiTexture.enabled = true;
			mi_LevelUnlockPopUpCount++;
			PlayerPrefs.SetInt("UnlockCallCount_Levels",mi_LevelUnlockPopUpCount);
			if(mi_LevelUnlockPopUpCount % 3 == 0 )
			{
				ShowLevelUnlockPopUp();
			}
		}
		else
		{
			_LevelUnlockBtn.guiTexture.enabled = false;
		}
		Invoke("EnableAnimationForUnlockLevels",0.75f);
	}
	
    void ShowLevelUnlockPopUp()
    {
		s_LevelUnlockPopUp.CallAllAnims();
        // Switching the page routes the popup's Close and Buy names to the popup handlers.
        mPageSelected = ePAGE.LevelUnlockPopUp;
    }




	void OnLevelUnlockButtonClick()
	{
        // Starts the purchase and closes the popup at once without waiting for a result; locks are
        // recomputed from current prefs now and again in callBAckOnStoreSuccess.
        GoogleIAB.purchaseProduct("com.example.wolfsimulatorextreme.unlockalllevels");
		OnCloseLevelSelectionPopUpClick();
	}

	void OnCloseLevelSelectionPopUpClick()
	{
		int i_LevelsEnabled = 1;
		int i_TotalLevelCount = 0;
		// Also called straight from the level page and the store callback, so the popup is
		// reversed only when it is actually open. The lock logic matches OnLevelSelectClick, but
		// without the counter or page animations.
		if(mPageSelected == ePAGE.LevelUnlockPopUp)
			s_LevelUnlockPopUp.ReverseAll();
		mPageSelected = ePAGE.LevelSelection;
		if(mTheme == eGAME_THEME.SNOW)
		{
			i_LevelsEnabled = PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1);
			i_TotalLevelCount = GlobalVariables.g_iTotalLevelsInTheme1; 
		}
		else if(mTheme == eGAME_THEME.WATER)
		{
			i_LevelsEnabled = PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2);
			i_TotalLevelCount = GlobalVariables.g_iTotalLevelsInTheme2; 
		}
		
		for (int i = 0; i < g_LevelLocks.Length; i++) 
		{
			g_LevelLocks[i].guiTexture.enabled = i >= i_LevelsEnabled;
		}
		if(i_LevelsEnabled < i_TotalLevelCount)
		{
			_LevelUnlockBtn.guiTexture.enabled = true;
		}
		else
		{
			_LevelUnlockBtn.guiTexture.enabled = false;
		}
	}

    void ShowWolfUnlockPopUp()
    {
		// Same pattern as the level popup: the page switch routes Close and Buy to the wolf popup
		// handlers.
		s_WolfUnlockPopUp.CallAllAnims();
        mPageSelected = ePAGE.WolfUnlockPopUp;
    }

	void OnWolfUnlockClick()
	{
		GoogleIAB.purchaseProduct("com.example.wolfsimulatorextreme.unlockallwolves");
        // As with levels, the popup closes immediately and the unlock state is refreshed again on
        // store success.
        OnCloseWolfUnlockPopUp();

	}
	void OnRemoveAds()
	{
		GoogleIAB.purchaseProduct ("com.example.wolfsimulatorextreme.noads");
	}
	void CheckForRemoveAds()
	{
		// Copies the "NoAds" key into the "noads" key that CheckForNoAdsVisibility reads, then
		// hides the button.
		if(PlayerPrefs.GetString("NoAds") =="true")
		{
			PlayerPrefs.SetString("noads","true");
			CheckForNoAdsVisibility();
		}
	}
	public void callBAckOnStoreSuccess()
	{
		// Refreshes whatever page is open after a purchase. Popup pages are not listed, but Buy
		// has already closed its popup, leaving the page on the matching selection screen.
		if(mPageSelected == ePAGE.Menu)
		{
			CheckForRemoveAds();
		}
        else if (mPageSelected == ePAGE.LevelSelection)
        {
            OnCloseLevelSelectionPopUpClick();
        }
        else if (mPageSelected == ePAGE.WolfSelection)
        {
            OnCloseWolfUnlockPopUp();
        }
    }

    void OnCloseWolfUnlockPopUp()
    {
		// The unlock button stays visible while the enabled wolf count is below the total. The
		// page always ends on WolfSelection, and the popup is reversed only if it was open.
		if(PlayerPrefs.GetInt(GlobalVariables.g_sEnabledWolf) < GlobalVariables.g_iTotalWolfCharacters)
		{
			_WolfUnlockBtn.guiTexture.enabled = true;
		}
		else
		{
			_WolfUnlockBtn.guiTexture.enabled = false;
		}
		if(mPageSelected == ePAGE.WolfUnlockPopUp)
			s_WolfUnlockPopUp.ReverseAll();
        mPageSelected = ePAGE.WolfSelection;

    }
	//back from level select
	void OnLevelSelectClose()
	{
		// Back from levels returns to mode selection rather than theme selection.
		mPageSelected = ePAGE.ModeSelection;
		OnModeClick();
		s_LevelAnim.ReverseAll();
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.ModeSelection);
	}
	//click of single level from select
	public void OnLevelSelect(int LevelNo)
	{
		// LevelNo is 1-based and compared with the unlocked count: with 3 unlocked, level 3 is
		// accepted and level 4 is silently ignored. An accepted level is stored globally before
		// the wolf page opens.
		int i_TotalLevelEnabled = 1;
		if(mTheme == eGAME_THEME.SNOW)
		{
			i_TotalLevelEnabled = PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1);
		}
		else if(mTheme == eGAME_THEME.WATER)
		{
			i_TotalLevelEnabled = PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2);
		}
		Debug.Log("CLck "+LevelNo + " ----   asd --- "+i_TotalLevelEnabled);
		if(LevelNo <= i_TotalLevelEnabled)
		{
			GlobalVariables.g_iSelectedLevelForGamePlay = LevelNo;
			s_LevelAnim.ReverseAll();
			_LevelUnlockBtn.GetComponent<BtnEffect>().enabled = false;
			Invoke("EnableAnimationForUnlockWolfs",2.5f);
			OnWolfSelectClick();
		}
	}

	void WolfEnabledCheck()
	{
		// Sets the wolf count from the wolf level only while not every wolf is enabled: levels 0
		// to 2 give 1, 3 to 5 give 2, 6 to 9 give 3, and 10 or more give 4.
		if(PlayerPrefs.GetInt(GlobalVariables.g_sEnabledWolf) < GlobalVariables.g_iTotalWolfCharacters) // texts to determine if some wolves should be enabled
		{
			int i_WolfLevel = PlayerPrefs.GetInt(GlobalVariables.g_sCurrentWolfLevel);
			if(i_WolfLevel >= 10)
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sEnabledWolf,4);
			}
			else if( i_WolfLevel >= 6 )
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sEnabledWolf,3);
			}
			else if (i_WolfLevel >= 3)
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sEnabledWolf,2);
			}
			else
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sEnabledWolf,1);
			}
		}
	}
	void OnWolfSelectClick()
	{
        

		// Wolf selection has its own music; OnWolfSelectClose swaps the two tracks back.
		SoundManager.mInstance.PlayBG1Sound(eSoundState.Off);
		SoundManager.mInstance.PlayBG2Sound(eSoundState.On);

		// Raycast input must be on here because choosing a wolf is a tap on SelectWolfCollider.
		GlobalVariables.g_bMenuTouch = true ;

		// The unlock count is refreshed first, because the buttons and buy base drawn next depend
		// on it.
		WolfEnabledCheck();
		changeWolfSelectionButtonVisibility();
		EnableForSelectedWolf(true);
		mPageSelected = ePAGE.WolfSelection;
		MenuPageCameraScript.Instance.ChangeCameraTarget(ePAGE.WolfSelection);
		s_WolfAnim.CallAllAnims();
		// Same every-third-visit popup rule as the level page, with its own saved counter.
		if(PlayerPrefs.GetInt(GlobalVariables.g_sEnabledWolf) < GlobalVariables.g_iTotalWolfCharacters)
		{
			_WolfUnlockBtn.guiTexture.enabled = true;
            mi_WolfUnlockPopUpCount++;
            PlayerPrefs.SetInt("UnlockCallCount_Wolfs", mi_WolfUnlockPopUpCount);
            if (mi_WolfUnlockPopUpCount % 3 == 0)
            {
                ShowWolfUnlockPopUp();
            }
   
		}
		else
		{
			_WolfUnlockBtn.guiTexture.enabled = false;
		}
	}
	void OnWolfSelectClose()
	{
		// Passing false leaves all four idle handlers off.
		EnableForSelectedWolf(false);
		SoundManager.mInstance.PlayBG1Sound(eSoundState.On);
		SoundManager.mInstance.PlayBG2Sound(eSoundState.Off);
		GlobalVariables.g_bMenuTouch = false ;
		s_WolfAnim.ReverseAll();
		g_BuyBase.SetActive(false);
		// Back returns to the level page in time trial, otherwise to mode selection, matching how
		// the page was reached.
		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.TIMETRAIL)
		{
			OnLevelSelectClick();
		}
		else
		{
			OnModeClick();
		}
		
	}
	void OnNextWolfClick()
	{
		// Blocks a new move while the previous walk is still running; menuWolfSelection is cleared
		// 2 s later by EnableTouchForWolfSelection.
		if(GlobalVariables.g_iCurrentWolfSelected >= GlobalVariables.g_iTotalWolfCharacters || menuWolfSelection)
		{
			return;
		}

		menuWolfSelection = true ;

		Invoke("EnableTouchForWolfSelection",2f);

		// Example: from wolf 2, wolf 2 walks off to the right, wolf 3 walks in from the left, and
		// the counter becomes 3.
		switch (GlobalVariables.g_iCurrentWolfSelected) 
		{
		case 1:
			g_Wolf1.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf2.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf1.GetComponent<MenuWalkAniamtion>().MoveToRightFromCenter();
			g_Wolf2.GetComponent<MenuWalkAniamtion>().MoveToCentreFromLeft();
			break;
		
		case 2:
			g_Wolf2.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf3.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf2.GetComponent<MenuWalkAniamtion>().MoveToRightFromCenter();
			g_Wolf3.GetComponent<MenuWalkAniamtion>().MoveToCentreFromLeft();
			break;

		case 3:
			g_Wolf3.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf4.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf3.GetComponent<MenuWalkAniamtion>().MoveToRightFromCenter();
			g_Wolf4.GetComponent<MenuWalkAniamtion>().MoveToCentreFromLeft();
			break;
		}
		GlobalVariables.g_iCurrentWolfSelected++;
		changeWolfSelectionButtonVisibility();
	}
	void changeWolfSelectionButtonVisibility()
	{
		// Next is hidden on the last wolf and Prev on the first.
		if(GlobalVariables.g_iCurrentWolfSelected >= GlobalVariables.g_iTotalWolfCharacters)
		{
			g_NextButton.guiTexture.enabled = false ;
		}
		else if(GlobalVariables.g_iCurrentWolfSelected <= 1)
		{
			g_PrevButton.guiTexture.enabled = false ;
		}
		else
		{
			g_NextButton.guiTexture.enabled = true ;
			g_PrevButton.guiTexture.enabled = true ;
		}
		
		// Example: wolf 3 with 2 wolves enabled shows name entry 2 and buy base entry 1. A wolf at
		// or below the enabled count hides the buy base.
		g_WolfTitle.guiTexture.texture = g_WolfName[GlobalVariables.g_iCurrentWolfSelected-1] ;
		
		if(GlobalVariables.g_iCurrentWolfSelected > PlayerPrefs.GetInt(GlobalVariables.g_sEnabledWolf))
		{
			Debug.Log("-- -- "+GlobalVariables.g_iCurrentWolfSelected);
			g_BuyBase.SetActive (true);
			g_BuyBase.guiTexture.texture = g_WolfUnlock[GlobalVariables.g_iCurrentWolfSelected-2];
		}
		else
		{
			g_BuyBase.SetActive (false);
		}
	}

	void EnableTouchForWolfSelection()
	{
		// Scheduled 2 s after each carousel move; until then Next and Prev return early.
		menuWolfSelection = false ;
	}


	void EnableForSelectedWolf(bool Enable)
	{
		// All four idle handlers are switched off first, so at most one wolf idles afterwards.
		g_Wolf1.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
		g_Wolf2.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
		g_Wolf3.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
		g_Wolf4.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;

		if(!Enable)
			return;
		switch (GlobalVariables.g_iCurrentWolfSelected) 
		{
		case 1:
			g_Wolf1.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = true;
			break;			
		case 2:
			g_Wolf2.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = true;
			break;			
		case 3:
			g_Wolf3.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = true;
			break;			
		case 4:
			g_Wolf4.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = true;
			break;			
		}
	}


	void OnPreviousWolfClick()
	{
		if(GlobalVariables.g_iCurrentWolfSelected <= 0  || menuWolfSelection)
		{
			return;
		}
		menuWolfSelection = true ;
		Invoke("EnableTouchForWolfSelection",2f);
		// Mirror of the Next switch. Example: from wolf 3, wolf 3 walks off to the left, wolf 2
		// comes to the centre, and the counter becomes 2.
		switch (GlobalVariables.g_iCurrentWolfSelected) 
		{
		case 4:
			g_Wolf3.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf4.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf4.GetComponent<MenuWalkAniamtion>().MoveToLeftFromCenter();
			g_Wolf3.GetComponent<MenuWalkAniamtion>().MoveToCenterFromRight();
			break;
			
		case 3:
			g_Wolf3.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf2.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf3.GetComponent<MenuWalkAniamtion>().MoveToLeftFromCenter();
			g_Wolf2.GetComponent<MenuWalkAniamtion>().MoveToCenterFromRight();
			break;
			
		case 2:
			g_Wolf2.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf1.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = false;
			g_Wolf2.GetComponent<MenuWalkAniamtion>().MoveToLeftFromCenter();
			g_Wolf1.GetComponent<MenuWalkAniamtion>().MoveToCenterFromRight();
			break;
		}
		GlobalVariables.g_iCurrentWolfSelected--;
		changeWolfSelectionButtonVisibility();
	}

	void OnWolfSelect()
	{
		// A locked wolf cannot start a game; its buy base is showing instead.
		if(GlobalVariables.g_iCurrentWolfSelected > PlayerPrefs.GetInt(GlobalVariables.g_sEnabledWolf))
			return;
		// The theme chosen on the theme page becomes the game theme, and the scene name is picked
		// from it.
		GlobalVariables.mGameTheme = mTheme;
		Debug.Log("Theme -- "+GlobalVariables.mGameTheme);
		if(GlobalVariables.mGameTheme == eGAME_THEME.SNOW)
		{
			GlobalVariables.g_sSceneToBeLoaded = "Snow_Theme";
		}
		else if(GlobalVariables.mGameTheme == eGAME_THEME.WATER)
		{
			GlobalVariables.g_sSceneToBeLoaded = "Water_Theme";
		}
		// Free roam always overrides both with the snow scene and theme, since that path never
		// visits the theme page.
		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.FREE_ROAM)
		{
			GlobalVariables.g_sSceneToBeLoaded = "Snow_Theme";
			GlobalVariables.mGameTheme = eGAME_THEME.SNOW;
		}
		_WolfUnlockBtn.GetComponent<BtnEffect>().enabled = false;
		// The chosen scene name stays in GlobalVariables, and the menu loads LoadingScene instead
		// of the theme scene directly.
		Application.LoadLevel("LoadingScene");
	}


	void wolfBuyClick()
	{

	}


#endregion

}
