/*
 * Gathers the child CCTVCam components once at Start and gives each its own RenderTexture. It
 * keeps one camera object active at a time, and releases the textures when the manager is
 * destroyed.
 */
using UnityEngine;

public class CCTVManager : MonoBehaviour 
{
	private CCTVCam[] cameras;
	RenderTexture[] renderTextures;

	public CCTVCam[] GetCameras ()
	{
		return cameras;
	}

	private void SetUpCameras() {
		cameras = GetComponentsInChildren<CCTVCam>();
		renderTextures = new RenderTexture[cameras.Length];

		for(int i = 0; i < cameras.Length; i++) {
			// Each texture is 300x200 pixels with a 16-bit depth buffer and matches its camera by
			// index.
			renderTextures[i] = new RenderTexture(300, 200, 16);
		}

		for(int i = 0; i < cameras.Length; i++) {
			cameras[i].SetRenderTexture(renderTextures[i]);
		}
	}

	public void EnableCamIndex(int index) {
		foreach(CCTVCam cam in cameras) {
			cam.gameObject.SetActive(false);
		}
		// Every camera is switched off first, so only the chosen index stays active; an index
		// outside the array throws.
		cameras[index].gameObject.SetActive(true);
	}

	void Start () {
		SetUpCameras();
	}

	void OnDestroy () {
		// Returns early when the manager is destroyed before Start has run.
		if(renderTextures == null)
			return;
		foreach(RenderTexture texture in renderTextures) {
			texture.Release();
		}
	}
}
