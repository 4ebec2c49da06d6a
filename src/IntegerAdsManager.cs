/*
 * Runs interstitial and popup ads and promo-code unlocks from one object that persists across
 * scene loads. Awake loads the ad IDs, and Start loads the XML data and requests the first
 * interstitial. ShowAd takes the current game state and stops early if ads were bought off or the
 * cooldown in adShownTime has not passed. It then shows an interstitial when the state is listed
 * in the XML data and schedules the next request before the cooldown ends. Popup ads are built
 * from a prefab for each state, then shown or hidden by switching their renderers and colliders.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections;

public class IntegerAdsManager : IntegerReadXML
{
	public static bool IsAdmobReadyToDisplay;
	static IntegerAdsManager _instance;
	/// <summary>
	/// Time of the last ad shown; it starts at DateTime.MinValue, so the first cooldown check
	/// passes.
	/// </summary>
	private DateTime adShownTime;
	
	public static IntegerAdsManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = GameObject.FindObjectOfType<IntegerAdsManager>();
			
			return _instance;
		}
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		GameObjName = name;
		AdIDs.GetAllIDs();

		Debug.Log("Admob id : " + AdIDs.Admob_ID + " :: GameObj name :: " + GameObjName);
	}
	
	void Start()
	{
		BribeviaDebug.Log("Authenticating play game services ");

		StartCoroutine(LoadXMLData());
		RequestAds();
	}
	
	public void ShowAd(GameState currentState)
	{
		// The Gplus show/hide runs before the no-ads and cooldown checks, so it still happens for
		// players who removed ads.
		if(currentState == GameState.LEVEL_COMPLETE || currentState == GameState.LEVEL_FAIL)
		{
			if(IsInternetAvailable()) ShowGplus();
		}
		else
			HideGplus();
		
		if(PlayerPrefs.GetString("NoAds", "false") == "true")
			return;
		
		// With AdDelayTime 60, an ad shown at 10:00:00 blocks further ads until 10:01:00.
		if(DateTime.Now.Subtract(adShownTime).TotalSeconds < AdIDs.AdDelayTime) 
			return;
	

		// The state's integer value is turned into text and looked up in the XML-loaded data; a
		// match restarts the cooldown.
		if(AppodealData.Contains(((int)currentState).ToString()))
		{
			adShownTime = DateTime.Now;
		}
		
		if(AdmobXmlData.Contains(((int)currentState).ToString()))
		{
			adShownTime = DateTime.Now;
			// With AdDelayTime 60, the next interstitial is requested 45 seconds after this one is
			// shown.
			Invoke("nextAdRequestTime", AdIDs.AdDelayTime - 15); // to avoid requests between delay. Allowing max time to request new ad when current get close.
			AdMobAndroid.displayInterstital();
		}
		else if(currentState == GameState.MENU && IsMenuAdOn)
		{
			IsMenuAdOn = false;
		}
	}
	
	void nextAdRequestTime()
	{
		IsAdmobReadyToDisplay = false;
		AdMobAndroid.requestInterstital(AdIDs.Admob_ID);
	}

	public void ShowAppodeal()
	{
	}
	
	public void ShowPopupAd(GameState currentState)
	{
		

		// Nothing is built unless the state is listed; the left and right lists then decide which
		// icons stay active.
		if(!CurrentIDPopupInfo.Contains(((int)currentState).ToString()))
				return;

		switch(currentState)
		{
		case GameState.MENU:
				InstantiatePopupAd(MenuPopup, CurrentIDLeftPopupInfo.Contains(((int)currentState).ToString()),CurrentIDRightPopupInfo.Contains(((int)currentState).ToString()));
				break;
		case GameState.LEVEL_COMPLETE:
				InstantiatePopupAd(LevelCompletePopup, CurrentIDLeftPopupInfo.Contains(((int)currentState).ToString()),CurrentIDRightPopupInfo.Contains(((int)currentState).ToString()));
				break;
		case GameState.LEVEL_FAIL:
				InstantiatePopupAd(LevelFailPopup, CurrentIDLeftPopupInfo.Contains(((int)currentState).ToString()),CurrentIDRightPopupInfo.Contains(((int)currentState).ToString()));
				break;
		}
	}

	
	public void InstantiatePopupAd(AdDetails adDetails,bool isLeftOn,bool isRightOn)
	{
		// The prefab is loaded from Resources on each call, so every call adds a new popup object.
		GameObject go = Instantiate(Resources.Load("Prefabs/PopupAd")) as GameObject;

		IntegerPopupAd popup = go.GetComponent<IntegerPopupAd>();
			
		if(adDetails!= null && adDetails.LeftIconTexture!=null)		
			popup.LeftIconTexture = adDetails.LeftIconTexture;

		if(adDetails!= null && adDetails.RightIconTexture != null)
			popup.RightIconTexture = adDetails.RightIconTexture;

		if(adDetails!= null ) popup.LeftURL = adDetails.LeftIconURL;
		if(adDetails!= null ) popup.RightURL = adDetails.RightIconURL;

		if(!isLeftOn)			
			popup.LeftIcon.SetActive(false);
		else
		{

		}

		if(!isRightOn)			
			popup.RightIcon.SetActive(false);

	
			
		popup.PublisherName = MoreGamesPackageName;

		popup.SetPositions();
	} 
	
	
	
	public void ShowPopupAd()
	{
		// Only the first popup found is affected.
		IntegerPopupAd popup = FindObjectOfType<IntegerPopupAd>();
		
		if(popup)
		{
			Renderer[] rendererObj = popup.GetComponentsInChildren<Renderer>();
			
			foreach(Renderer renderer in rendererObj)
			{
				renderer.enabled = true;		
			}
			
			BoxCollider[] boxColliderObj = popup.GetComponentsInChildren<BoxCollider>();
			
			foreach(BoxCollider boxCollider in boxColliderObj)
			{
				boxCollider.enabled = true;
			}
		}
	}
	
	// Hide Popup Ad ...
	public void HidePopupAd()
	{
		IntegerPopupAd popup = FindObjectOfType<IntegerPopupAd>();
		
		if(popup)
		{		
			Renderer[] rendererObj = popup.GetComponentsInChildren<Renderer>();
			
			foreach(Renderer renderer in rendererObj) {
				// The root's own renderer stays enabled and only child renderers are hidden, while
				// every collider, including the root's, is disabled.
				if (renderer.gameObject != popup.gameObject)
					renderer.enabled = false;		
			}
			
			BoxCollider[] boxColliderObj = popup.GetComponentsInChildren<BoxCollider>();
			
			foreach(BoxCollider boxCollider in boxColliderObj)
				boxCollider.enabled = false;			
		}
	}
	
	
	IEnumerator NextAdDelay(float waitTime)
	{
		CanShowAd = false;
		
		yield return new WaitForSeconds(waitTime);
		
		CanShowAd = true;
	}
	
	void RequestAds()
	{
		AdMobAndroid.requestInterstital(AdIDs.Admob_ID);
	}
	
	private void PromoCallBack(string enteredCode)
	{
				
		// Both sides are lowered, so case is ignored; a PlayerPrefs key named after the code marks
		// it as already redeemed.
		if(enteredCode.ToLower() == PromoCode.ToLower())
		{
			if(PlayerPrefs.HasKey(PromoCode))
			{
				ShowToast("PromoCode used already");
				return;
			}
			
			PromoCodeSuccess();
		}
		else
		{
			ShowToast("PromoCode is incorrect..");
		}		
		
	}	
	
	public void PromoCodeSuccess()
	{
		// Unlocks every wolf character and all levels of both themes, then stores the marker key
		// that blocks reuse.
		PlayerPrefs.SetInt(GlobalVariables.g_sEnabledWolf,GlobalVariables.g_iTotalWolfCharacters);
		PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1,GlobalVariables.g_iTotalLevelsInTheme1);
		PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2,GlobalVariables.g_iTotalLevelsInTheme2);
		PlayerPrefs.SetString(PromoCode, "UsedPromo");

		ShowToast("PromoCode is correct..");
		Debug.Log("Promocode used successfully");
	}
	
	void OnGUI(){
	}
}
