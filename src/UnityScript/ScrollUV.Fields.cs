/*
 * Declares ScrollUV's public horizontal and vertical scroll speeds.
 */
using System;
using UnityEngine;

public partial class ScrollUV
{
	public float scrollSpeed_X;
	public float scrollSpeed_Y;
}
