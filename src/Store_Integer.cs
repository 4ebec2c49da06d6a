/*
 * Hides store purchase buttons for content the player already owns, reading saved unlock state
 * from PlayerPrefs once at start; unlocks made later in the scene leave the buttons shown.
 */
using UnityEngine;

public class Store_Integer : MonoBehaviour
{
	public GUITexture Btn_Buy_NoAds;
	public GUITexture Btn_Buy_UnLckAllSharks;
	public GUITexture Btn_Buy_UnLckAllSharksAndLevels;

	void Start()
	{
		checkLocks();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			MovementControl(Input.mousePosition);
		}
	}

	private void MovementControl(Vector2 position)
	{
	}	
	
	void checkLocks()
	{
		// Only the exact string "true" hides the button; any other stored value leaves it visible.
		if(PlayerPrefs.GetString("NoAds") == "true")
		{
			Btn_Buy_NoAds.gameObject.SetActive(false);
		}		
		if((PlayerPrefs.GetInt(GlobalVariables.g_sEnabledWolf)) >= GlobalVariables.g_iTotalWolfCharacters)
		{
			Btn_Buy_UnLckAllSharks.gameObject.SetActive(false);
		}
		// The bundle button hides only when the wolf count and both themes' enabled-level counts
		// each reach their totals.
		if(PlayerPrefs.GetInt(GlobalVariables.g_sEnabledWolf) >= GlobalVariables.g_iTotalWolfCharacters &&
			PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme1) >= GlobalVariables.g_iTotalLevelsInTheme1 &&
			PlayerPrefs.GetInt(GlobalVariables.g_sTotalLevelEnabledInTheme2) >= GlobalVariables.g_iTotalLevelsInTheme2)
		{
			Btn_Buy_UnLckAllSharks.gameObject.SetActive(false);
			Btn_Buy_UnLckAllSharksAndLevels.gameObject.SetActive(false);
			
		}
	}
}
