/// <summary>
/// A simple way to persist the Messenger between scenes
/// http://wiki.unity3d.com/index.php/Messenger_(C_Sharp_Version)
/// </summary>
using UnityEngine;

/// <summary>
/// Persists across scene loads so messenger handlers are cleared whenever this is disabled.
/// </summary>
public sealed class MessengerHelper : MonoBehaviour {
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	// Clean up the event handlers in between levels so we don't clutter things up or get exceptions due to missing scene objects
	public void OnDisable()
	{
		OVRMessenger.Cleanup();
	}
}
