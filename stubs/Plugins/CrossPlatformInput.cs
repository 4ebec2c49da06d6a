// Stand-in for the sample assets' CrossPlatformInput: reads the engine stand-in's virtual axes and buttons.
using UnityEngine;

public static class CrossPlatformInput
{
	public static float GetAxis(string name) { return Input.GetAxis(name); }
	public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
}
