/*
 * Declares SM_UVScroller's per-axis speeds, material slot index and two private per-axis
 * accumulators.
 */
using System;
using UnityEngine;

public partial class SM_UVScroller
{
	public float speedX;
	public float speedY;
	public int targetMaterialSlot;
	private float timeWentX;
	private float timeWentY;
}
