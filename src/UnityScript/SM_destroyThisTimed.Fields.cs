/*
 * Declares SM_destroyThisTimed's single public float, destroyTime.
 */
using System;
using UnityEngine;

public partial class SM_destroyThisTimed
{
	public float destroyTime;
}
