/*
 * Destroys its GameObject a set number of seconds after Start, five by default.
 */
using System;
using UnityEngine;

[Serializable]
public partial class SM_destroyThisTimed : MonoBehaviour
{
	public SM_destroyThisTimed()
	{
		destroyTime = 5;
	}

	public virtual void Start()
	{
		Destroy(gameObject, destroyTime);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
