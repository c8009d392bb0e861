using UnityEngine;

public class LookAtAxis : MonoBehaviour
{
	public LookAxis lookAxis;
	
	public Transform target;
	
	public float damping = 2.0f;
	
	// This is a fork of LookAtTarget.cs, that keeps the object looking on a single axis.
	// Great for turrets that follow a rail and can pan side to side, but not up and down.
	
	void Update ()
	{
		var rotation = Quaternion.LookRotation(target.position - transform.position);
		
		if(lookAxis == LookAxis.X){
			rotation.y = 0.0f;
			rotation.z = 0.0f;			
		}
		else if(lookAxis == LookAxis.Y){
			rotation.x = 0.0f;
			rotation.z = 0.0f;
		}
		else if(lookAxis == LookAxis.Z){
			rotation.x = 0.0f;
			rotation.y = 0.0f;
		}
		
		transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * damping);
	}
	
	//What axis does the object look at the object
	public enum LookAxis {X, Y, Z};	
}
