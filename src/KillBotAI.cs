/*
 * Each frame casts a line from the bot's eye to just above the player. If the player is the first
 * thing hit, it steers NavMeshFollow toward the player.
 */
using UnityEngine;

public class KillBotAI : MonoBehaviour 
{
	public LayerMask layerMask;
	private Transform target;
	public Transform eyePos;
	NavMeshFollow follow;
	public bool canSeeTarget;

	void Start () 
	{
		follow = GetComponent<NavMeshFollow>();
		target = GameObject.FindWithTag("Player").transform;
	}
	
	void Update () 
	{
		// Resets every frame, so the flag is true only while the player is in view.
		canSeeTarget = false;
		RaycastHit hit;
		if(Physics.Linecast(eyePos.position, target.position + Vector3.up, out hit, layerMask.value))
		{
			Debug.DrawLine(eyePos.position, hit.point, Color.green);
			if(hit.collider.tag == "Player")
			{
				canSeeTarget = true;
				follow.SetTargetPos(hit.collider.transform.position);
			}
		}
	}
}
