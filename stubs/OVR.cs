// Stand-in of the VR SDK's camera rig and messenger.
using System.Collections.Generic;
using UnityEngine;

public class OVRCameraController : MonoBehaviour
{
	public void SetVerticalFOV(float fov)
	{
		foreach(Camera c in GetComponentsInChildren<Camera>())
			c.fieldOfView = fov;
	}
}

// Listeners by event name
public static class OVRMessenger
{
	public static Dictionary<string, System.Delegate> eventTable = new Dictionary<string, System.Delegate>();

	public static void Cleanup()
	{
		eventTable.Clear();
	}
}
