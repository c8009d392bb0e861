using UnityEngine;

public class MimicTransform : MonoBehaviour
{
	//Clones the position and rotation of the target
	
	public Transform target;
	
	void Update ()
	{
		transform.position = target.position;
		transform.rotation = target.rotation;
	}
} 
