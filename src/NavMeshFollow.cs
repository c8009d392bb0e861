using UnityEngine;

public class NavMeshFollow : MonoBehaviour
{
	//Sets nav mesh destination to world position postion. 
	private Vector3 targetPos;
	private NavMeshAgent navAgent;
	
	public void SetTargetPos(Vector3 pos)
	{
		targetPos = pos;
	}
		
	void Start ()
	{
		navAgent = GetComponent<NavMeshAgent>();	
		targetPos = transform.position;
	}
	
	void Update ()
	{
		navAgent.SetDestination(targetPos);
	}
}
