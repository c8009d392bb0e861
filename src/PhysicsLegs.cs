using UnityEngine;

public class PhysicsLegs : MonoBehaviour
{
	public float moveSpeed = 3;                 // The forwards/backwards speed 
	public float rotationSpeed = 3;             // The left/right rotation speed
	public float movementDamping = 3;           // How fast the script achieves it full movement apon acceleration
	private float lerpVert;                     // Smoothly increases value from 0 to 1 over x second
	
	private Vector3 moveDirection;
	

	void Start ()
	{
	}
	
	void FixedUpdate()
	{
		//Velocity * Time.fixedDeltaTime to produce smooth movement that is not dependant on the frame rate.
		
		//Get rotation value and convert from euler angles to quaternion   
		Vector3 rotationRate = new Vector3(0, Input.GetAxis("Horizontal")*rotationSpeed*100, 0);                 
		Quaternion deltaRotation = Quaternion.Euler(rotationRate * Time.fixedDeltaTime);      
		
		//Apply change in rotation	
		rigidbody.MoveRotation(rigidbody.rotation * deltaRotation);
		
		//Gets the vertical value of the keyboard/joystick
		float vert = Input.GetAxis("Vertical");
		
		//Gradually increases this value to 1
		lerpVert = Mathf.Lerp (lerpVert, vert, Time.deltaTime * movementDamping);

		//Assigns the value to the players movement in a forwards reference frame.
		moveDirection = new Vector3(0, 0, lerpVert);
		
		//Assigns the transform direction as the global direction.		
		moveDirection = transform.TransformDirection(moveDirection);
		
		//Apply the velocity to the rigidbody
		rigidbody.MovePosition(rigidbody.position + moveDirection * moveSpeed * Time.fixedDeltaTime);
	}
}
