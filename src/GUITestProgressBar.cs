/*
 * Shrinks a GUI texture's inset by 10 pixels per second in width, then also in height.
 */
using UnityEngine;

public class GUITestProgressBar : MonoBehaviour
{
	Rect _guitextureRect;
	Rect mr_InitialRect;
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log (guiTexture.pixelInset);
		_guitextureRect = guiTexture.pixelInset;	
		mr_InitialRect = _guitextureRect;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_guitextureRect.width > 0) {
			
			_guitextureRect.width = _guitextureRect.width - Time.deltaTime * 10;
		}
		// Height starts shrinking once width falls below a fifth of its start: with 200 pixels,
		// after 16 seconds.
		if (_guitextureRect.width < mr_InitialRect.width / 5 && _guitextureRect.height > 0) {
			_guitextureRect.height = _guitextureRect.height - Time.deltaTime * 10;	
		}
		guiTexture.pixelInset = _guitextureRect;
	}
}
