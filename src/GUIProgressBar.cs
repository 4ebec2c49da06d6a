using UnityEngine;

/// <summary>
/// Shows mf_Percentage (0 to 100) of the GUITexture's full width.
/// </summary>
public class GUIProgressBar : MonoBehaviour {

	float mf_FullWidth;
	bool mb_HasFullWidth;
	float _Percentage = 100;

	public float mf_Percentage
	{
		get { return _Percentage; }
		set
		{
			_Percentage = value;
			UpdateBar();
		}
	}

	void Awake ()
	{
		GetFullWidth();
	}

	// The full width is the GUITexture's width before the bar first changes it.
	void GetFullWidth()
	{
		if (mb_HasFullWidth)
			return;
		mf_FullWidth = guiTexture.pixelInset.width;
		mb_HasFullWidth = true;
	}

	void UpdateBar()
	{
		GetFullWidth();
		Rect inset = guiTexture.pixelInset;
		inset.width = mf_FullWidth * Mathf.Clamp(_Percentage, 0, 100) / 100;
		guiTexture.pixelInset = inset;
	}
}
