/*
 * Each frame picks the nearest camera that can see the player, activates it through the manager
 * and shows its texture on every child screen. The references are looked up once in Start.
 */
using UnityEngine;

public class CCTVMonitor : MonoBehaviour 
{
	CCTVScreen[] screens;
	CCTVManager cctvManager;
	GameObject playerObj;

	int GetClosestCamIndex(CCTVCam[] cams)
	{
		int closestCamIndex = 0;
		float closestDist = Mathf.Infinity;
		
		for(int i = 0; i < cams.Length; i++)
		{
			float dist = Vector3.Distance(cams[i].transform.position, playerObj.transform.position);
			// Distance is checked first, so the raycast runs only for closer candidates. Example:
			// distances 5 (hidden), 8 and 12 (both visible) give index 1; if no camera sees the
			// player, index 0 is returned.
			if(dist < closestDist && cams[i].CanSeeTarget(playerObj.transform))
			{
				closestDist = dist;
				closestCamIndex = i;
			}
		}
		return closestCamIndex;
	}

	void Start ()
	{
		screens = GetComponentsInChildren<CCTVScreen>();
		cctvManager = FindObjectOfType(typeof(CCTVManager)) as CCTVManager;
		playerObj = GameObject.FindWithTag("Player");
	}
	
	void Update () 
	{
		CCTVCam[] cams = cctvManager.GetCameras();
		int index = GetClosestCamIndex(cams);
		
		cctvManager.EnableCamIndex(index);
		
		for(int i = 0; i < screens.Length; i++) {
			screens[i].SetRenderTexture(cams[index].GetRenderTexture());
		}
	}
}
