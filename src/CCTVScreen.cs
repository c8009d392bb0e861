/*
 * Shows a camera feed by setting the renderer material's main texture.
 */
using UnityEngine;

public class CCTVScreen : MonoBehaviour 
{
	public void SetRenderTexture(RenderTexture texture) {
		renderer.material.SetTexture("_MainTex", texture);
	}

	void Start () {	
	
	}
}
