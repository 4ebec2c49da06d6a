/*
 * Shows the sound-on or sound-off texture on this object's GUI texture to match the stored mute
 * flag, and exposes the instance so the flag's toggle can refresh it.
 */
using UnityEngine;

public class SoundButtonScript : MonoBehaviour 
{
	public static SoundButtonScript Instance = null;
	
	[SerializeField] Texture SoundOnTextures;
	[SerializeField] Texture SoundOffTextures;
	
	
	// Use this for initialization
	void Awake ()
	{
		Instance = this;
	}
	
	void Start () 
	{
		ChangeTextures();
	}
	
	public void ChangeTextures()
	{
		// A stored 0 means muted, and a missing key also reads as 0 here.
		if(PlayerPrefs.GetInt(GlobalVariables.g_sMuteCheck) == 0)
			guiTexture.texture = SoundOffTextures;
		
		else
			guiTexture.texture = SoundOnTextures;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
