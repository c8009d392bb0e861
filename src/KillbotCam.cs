/*
 * Directs this object's camera output into the given RenderTexture.
 */
using UnityEngine;

public class KillbotCam : MonoBehaviour 
{
	public void SetRenderTexture(RenderTexture texture)
	{
		camera.targetTexture = texture;
	}
	
	void Start () 
	{
	}
}
