/*
 * Wraps a child Camera that renders into an assigned RenderTexture and answers line-of-sight
 * checks against a target. Awake must cache the camera before SetRenderTexture is called.
 */
using UnityEngine;

public class CCTVCam : MonoBehaviour
{
	private Camera myCamera;
	private RenderTexture myRenderTexture;

	public LayerMask layerMask;

	public bool CanSeeTarget(Transform target)
	{
		bool hasLOS = false;
		RaycastHit hit;
		// Aims one unit above the target's pivot. The result is true only if the first collider
		// hit on layerMask has the target's tag; a miss gives false.
		if(Physics.Linecast(transform.position, target.position + Vector3.up, out hit, layerMask.value))
		{
			if(hit.collider.tag == target.gameObject.tag)
				hasLOS = true;
		}
		return hasLOS;
	}

	public RenderTexture GetRenderTexture()
	{
		return myRenderTexture;
	}

	public void SetRenderTexture(RenderTexture texture)
	{
		myCamera.targetTexture = texture;
		myRenderTexture = texture;
	}

	void Awake () {
		myCamera = GetComponentInChildren<Camera>();
	}
}
