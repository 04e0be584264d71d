// Stand-in for the ETCInput plug-in (on-screen joystick and buttons): reads the same input state as
// UnityEngine.Input, which the host sets.
using UnityEngine;

public static class ETCInput
{
	public static bool GetButton (string buttonName) { return Input.GetButton (buttonName); }

	public static bool GetButtonDown (string buttonName) { return Input.GetButtonDown (buttonName); }

	public static float GetAxis (string axisName) { return Input.GetAxis (axisName); }
}
