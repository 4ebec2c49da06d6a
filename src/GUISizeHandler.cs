using UnityEngine;

//This scripts needs to be attached with a GUI Texture . This ensures that the gui texture exist before applying this script to anything,
[RequireComponent(typeof(GUITexture))]

public class GUISizeHandler : MonoBehaviour {
	
	//Reference of the GUITexture that needs to be resized.
	private GUITexture _guiTexture;
	
	//Assuming the value that we took the texture is in this screen size
	private float screenWidth = 1280f;
	/// <summary>
	/// Textures are authored for 1280x800, and each axis scales on its own, so aspect follows the
	/// screen. A 256x128 texture on 1920x1080 becomes 384x172.8.
	/// </summary>
	private float screenHeight = 800f;
	
	// Use this for initialization
	void Awake () {
		//Check out for the components in the gameobject;
		_guiTexture = GetComponent<GUITexture>();
		if(_guiTexture != null)
		{
			//resize texture according to device screen size
			resizeTexture();
		}
	}
	
	void resizeTexture()
	{
		if(_guiTexture != null && _guiTexture.texture != null)
		{
			// Only the size changes; the inset's x and y offsets are kept.
			_guiTexture.pixelInset = 
			new Rect(_guiTexture.pixelInset.x,_guiTexture.pixelInset.y,
			((_guiTexture.texture.width/screenWidth)*Screen.width),((_guiTexture.texture.height/screenHeight)*Screen.height));
		}
	}
}
