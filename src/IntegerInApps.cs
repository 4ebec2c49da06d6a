/*
 * Grants in-app purchase rewards by subscribing to GoogleIAB's purchase-success event and matching
 * the product ID against the configured SKU list.
 */
using UnityEngine;
public class IntegerInApps :MonoBehaviour {
	public string[] allSkus;
	public string key;
	
	static IntegerInApps _instance;
	
	public static IntegerInApps Instance
	{
		get
		{
			if (_instance == null)
				_instance = GameObject.FindObjectOfType<IntegerInApps>();
			
			return _instance;
		}
	}
	
	void Start()
	{
		// The handler is attached in Start, so purchases that complete before this object starts
		// are not handled here.
		GoogleIAB.purchaseSucceeded += purchaseSucessEvent;
	}

	public void purchaseSucessEvent(GooglePurchase purchase)
	{	
		

		Debug.Log("Purchased successfully");
		// SKUs are checked by index: 0 sets the NoAds flag that ShowAd reads, 1 unlocks wolves, 2
		// unlocks levels and wolves, 3 unlocks levels, and 4 and 5 grant nothing. allSkus needs
		// six entries, since an unmatched ID reads every index.
		if(purchase.productId == allSkus[0])
		{
			PlayerPrefs.SetString("NoAds", "true");
			MenuHandlerScript.Instance.callBAckOnStoreSuccess();
		}
		else if(purchase.productId == allSkus[1])
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sEnabledWolf,GlobalVariables.g_iTotalWolfCharacters);
			MenuHandlerScript.Instance.callBAckOnStoreSuccess();
		}
		else if(purchase.productId == allSkus[2])
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1,GlobalVariables.g_iTotalLevelsInTheme1);
			PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2,GlobalVariables.g_iTotalLevelsInTheme2);
			PlayerPrefs.SetInt(GlobalVariables.g_sEnabledWolf,GlobalVariables.g_iTotalWolfCharacters);
			MenuHandlerScript.Instance.callBAckOnStoreSuccess();
		}
		else if(purchase.productId == allSkus[3])
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1,GlobalVariables.g_iTotalLevelsInTheme1);
			PlayerPrefs.SetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2,GlobalVariables.g_iTotalLevelsInTheme2);
			MenuHandlerScript.Instance.callBAckOnStoreSuccess();
		}
		else if(purchase.productId == allSkus[4])
		{
			
		}
		else if(purchase.productId == allSkus[5])
		{
			
		}
	
	}
}
