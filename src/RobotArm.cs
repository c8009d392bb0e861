using UnityEngine;
using System.Collections.Generic;

public class RobotArm : MonoBehaviour
{
	public Transform grabPoint;						//The point where the object is grab compared to the hand position.
	private Rigidbody grabbedBody;					//The rigidbody of the grabbed object. 
	private float grabRadius = 0.5f;				//The distance from the grab point when the hand starts a grab style action
	private string grabInputRight = "GrabRight";	//The input compare for the right hand.
	private string grabInputLeft = "GrabLeft";		//The input compare for the left hand.
	private string grabInputString;					//The string used while grabbing.
	
	public GrabHand hand = GrabHand.Left;           //The chosen hand for this instantiation
	private HingeJoint grabJoint;                   //The joint to allow movement
	private JointLimits limits;                     //The angular limits for the joint
	
	private void Grab()
	{
		//Check between the grubPoint and the grabRadius for any colliders.
		Collider[] col = Physics.OverlapSphere(grabPoint.position, grabRadius);
		List<Rigidbody> bodies = new List<Rigidbody>();
		
		//In case of multiple colliders have check be run on all. 
		foreach(Collider c in col)
		{ 
			//If the collider has a rigidbody and the tag is "Grabable".
			if(c.rigidbody && c.tag == "Grabable")
			{
				//Adds them to a list.
				bodies.Add(c.rigidbody);
			}
		}
		
		//If there are rigidbodies within the list and nothing is currently grabbed grab it. 
		if(bodies.Count > 0 && grabbedBody == null)
		{
			//Apply the first reel rigidbody in the list to grabbedBody. 
			grabbedBody = bodies[0];
			
			//Snap the grabbedBody position for grabPoint
			grabbedBody.transform.position = grabPoint.position;
			
			//Parent to the grabbedBody to the grabPoint, so it will follow it. 
			grabbedBody.transform.parent = grabPoint;
			
			//To set any offset. 
			grabbedBody.transform.localPosition = Vector3.zero;


			//Grab using hinge joint method
			grabJoint = grabbedBody.gameObject.AddComponent<HingeJoint>();
			grabJoint.breakForce = 10.0f;
			grabJoint.limits = limits;
			grabJoint.useLimits = true;
			grabJoint.connectedBody = grabPoint.rigidbody;
		}
	}
	
	public void Drop()
	{
		if(grabbedBody){
			
			//Destroy the joint.
			Destroy(grabbedBody.gameObject.hingeJoint);
			//Unparent the object to stop it following the robot arm.
			grabbedBody.transform.parent = null;
			
			//Set grabbedBody to null to stop trying to update it's position.
			grabbedBody = null;
					  
		}
	}
	
	void Start()
	{
		grabInputString = hand == GrabHand.Left ? grabInputLeft : grabInputRight;
        limits.max = 1.0f;
        limits.min = 1.0f;
	}
	
	void Update ()
	{
		//Checks which hand is grabbing and run grab function
		if(Input.GetButton(grabInputString))
		{ Grab(); }
		else if (Input.GetButtonUp(grabInputString))
		{
			Drop();
		}
        
        if(!grabJoint){ Drop(); }
	}
	
	
	//Which hand is gripping.
	public enum GrabHand {Left, Right};	
}
