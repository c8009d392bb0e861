/*
 * Shows the assigned render texture as this renderer's main material texture, set once at start.
 */
using UnityEngine;

public class SetRenderTexture : MonoBehaviour
{
	public RenderTexture renderTexture;
	
	void Start ()
	{
		renderer.material.mainTexture = renderTexture;
	}
}
