/*
 * Scrolls the main texture of one material slot by adding elapsed time times each axis speed to
 * running totals every frame, so speed changes never jump the offset.
 */
using System;
using UnityEngine;

[Serializable]
public partial class SM_UVScroller : MonoBehaviour
{
	public SM_UVScroller()
	{
		speedY = 0.5f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		timeWentY += Time.deltaTime * speedY;
		timeWentX += Time.deltaTime * speedX;
		renderer.materials[targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
	}

	public virtual void Main()
	{
	}
}
