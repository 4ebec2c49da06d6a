/*
 * Component whose Start, Update and Main are empty, adding no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class uvscroller : MonoBehaviour
{
	public uvscroller()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
