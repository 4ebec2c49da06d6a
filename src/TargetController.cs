/*
 * Sets a target image texture and an "X"-prefixed count on the two serialized GUI objects.
 */
using UnityEngine;

public class TargetController : MonoBehaviour
{
	[SerializeField]
	private GameObject mg_Img;
	[SerializeField]
	private GameObject mg_Text;
	void Start ()
	{
	}
	
	private void SetTarget (Texture targetImg, int TargetCount)
	{
		mg_Img.guiTexture.texture = targetImg;
		mg_Text.guiText.text = "X" + TargetCount;
	}
	void Update ()
	{
	}
}
