/*
 * Caches the child screens in Awake and assigns textures to them by matching index.
 */
using UnityEngine;

public class CCTVScreenManager : MonoBehaviour 
{
	private CCTVScreen[] screens;

	public void SetScreenRenderTextures(RenderTexture[] textures) {
		// The textures array needs at least as many entries as there are screens.
		for(int i = 0; i < screens.Length; i++) {
			screens[i].SetRenderTexture(textures[i]);
		}
	}

	void Awake () {	
		screens = GetComponentsInChildren<CCTVScreen>();
	}
}
