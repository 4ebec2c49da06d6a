/*
 * Scrolls the renderer's main texture diagonally by setting its offset each frame.
 */
using System;
using UnityEngine;

[Serializable]
public partial class ScrollUV : MonoBehaviour
{
	public ScrollUV()
	{
		scrollSpeed_X = 0.5f;
		scrollSpeed_Y = 0.5f;
	}

	public virtual void Update()
	{
		// The offset is total game time times speed, so changing a speed mid-run makes the texture
		// jump.
		var offset_x = Time.time * scrollSpeed_X;
		var offset_y = Time.time * scrollSpeed_Y;
		renderer.material.mainTextureOffset = new Vector2(offset_x, offset_y);
	}

	public virtual void Main()
	{
	}
}
