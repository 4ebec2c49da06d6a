/*
 * Keeps AudioListener volume in step with the stored mute flag, defaulting the flag to 1 (sound
 * on) when it is absent. It also toggles the flag on request and refreshes the sound button to
 * match.
 */
using UnityEngine;

public class mute : MonoBehaviour
{

	void Awake()
	{
		if(!PlayerPrefs.HasKey(GlobalVariables.g_sMuteCheck))
			PlayerPrefs.SetInt(GlobalVariables.g_sMuteCheck, 1);
		
		CheckSound(PlayerPrefs.GetInt(GlobalVariables.g_sMuteCheck));
	}
	
	void OnEnable()
	{
		if(!PlayerPrefs.HasKey(GlobalVariables.g_sMuteCheck))
			PlayerPrefs.SetInt(GlobalVariables.g_sMuteCheck, 1);
		
		CheckSound(PlayerPrefs.GetInt(GlobalVariables.g_sMuteCheck));
	}
	
	private void CheckSound(int isOn)
	{
		if (isOn == 0)
		{
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = 1;
		}
	}
	
	public void ChangeSound()
	{
		// Only 0 and 1 flip. Any other stored value, such as 2, is left unchanged and is then
		// applied as sound on.
		if(PlayerPrefs.GetInt(GlobalVariables.g_sMuteCheck) == 1)
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sMuteCheck, 0);
		}
		else if(PlayerPrefs.GetInt(GlobalVariables.g_sMuteCheck) == 0)
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sMuteCheck, 1);
		}
		
		// The texture refresh is skipped when no SoundButtonScript has woken.
		if(SoundButtonScript.Instance)
			SoundButtonScript.Instance.ChangeTextures();
		
		CheckSound(PlayerPrefs.GetInt(GlobalVariables.g_sMuteCheck));
	}
	
}
