// Stand-in for the maker's ad framework (IntegerReadXML, AdIDs, AdDetails, IntegerPopupAd, BribeviaDebug):
// placement lists the scene fills, printing in place of ads, toasts and sharing; no network.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class BribeviaDebug
{
	public static void Log(string message) { Debug.Log(message); }
}

public static class AdIDs
{
	public static string Admob_ID;
	public static int AdDelayTime;

	public static void GetAllIDs()
	{
		Admob_ID = "test-admob-id";
		AdDelayTime = 30;
	}
}

public class AdDetails
{
	public Texture LeftIconTexture, RightIconTexture;
	public string LeftIconURL, RightIconURL;
}

public class IntegerReadXML : MonoBehaviour
{
	public string GameObjName;
	// GameState numbers as strings ("1"), filled by the scene
	public List<string> AppodealData = new List<string>();
	public List<string> AdmobXmlData = new List<string>();
	public List<string> CurrentIDPopupInfo = new List<string>();
	public List<string> CurrentIDLeftPopupInfo = new List<string>();
	public List<string> CurrentIDRightPopupInfo = new List<string>();
	public bool IsMenuAdOn { get; set; }
	public bool CanShowAd { get; set; }
	public AdDetails MenuPopup, LevelCompletePopup, LevelFailPopup;
	public string MoreGamesPackageName;
	// fresh each run, so no entered code can match it
	public string PromoCode = Guid.NewGuid().ToString("N");

	// the lists stay as the scene filled them
	public IEnumerator LoadXMLData() { yield break; }

	public bool IsInternetAvailable() { return false; }
	public void ShowGplus() { Debug.Log("Gplus: button shown"); }
	public void HideGplus() { Debug.Log("Gplus: button hidden"); }
	public void ShowToast(string text) { Debug.Log("Toast: " + text); }
	public void Share() { Debug.Log("Share: share dialog shown"); }
	public void ShowPromoPopup(string text) { Debug.Log("Promo popup: " + text); }
	public void ShowMoreGames() { Application.OpenURL("market://search?q=pub:" + MoreGamesPackageName); }
}

public class IntegerPopupAd : MonoBehaviour
{
	public Texture LeftIconTexture, RightIconTexture;
	public string LeftURL, RightURL, PublisherName;
	public GameObject LeftIcon, RightIcon;

	public void SetPositions()
	{
		if (LeftIcon) LeftIcon.transform.localPosition = new Vector3(-1f, 0f, 0f);
		if (RightIcon) RightIcon.transform.localPosition = new Vector3(1f, 0f, 0f);
	}

	internal static void RegisterPrefab()
	{
		GameObject prefab = StandIn.Prefab("PopupAd");
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<BoxCollider>();
		IntegerPopupAd popup = prefab.AddComponent<IntegerPopupAd>();
		popup.LeftIcon = Icon(prefab, "LeftIcon");
		popup.RightIcon = Icon(prefab, "RightIcon");
		StandIn.Resource("Prefabs/PopupAd", prefab);
	}

	static GameObject Icon(GameObject parent, string name)
	{
		GameObject icon = new GameObject(name);
		icon.transform.parent = parent.transform;
		icon.AddComponent<MeshRenderer>();
		icon.AddComponent<BoxCollider>();
		return icon;
	}
}
