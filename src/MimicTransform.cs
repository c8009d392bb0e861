using UnityEngine;

public class MimicTransform : MonoBehaviour
{
	//Clones the position of the target
	
	public Transform target;
	
	void Update ()
	{
		transform.position = target.position;
		transform.rotation = transform.rotation;
	}
} 
