using UnityEngine;

public class PlayerLegs : MonoBehaviour
{
	public float moveSpeed = 3;                 // The forwards/backwards speed 
	public float rotationSpeed = 3;             // The left/right rotation speed
	public float jumpSpeed = 6;                 // Speed at which player goes up when jumping
	public float movementDamping = 3;           // How fast the script achieves it full movement apon acceleration
	private float lerpVert;                     // Smoothly increases value from 0 to 1 over x second
	private CharacterController character;      // Character Controller component
	private float gravity = 20;                 // Player falls towards the ground
	
	private Vector3 moveDirection;
	
	private float movementRandomMax = 2f; 		//Max movement change when moving forwards or backwards 
	public float rotationRandom = 2;            //Adds or subtract a random value to rotation 
	
	//When false, player movements are not affected by Input. Useful for cutscenes or capturing video footage. 
	private bool playerControl = true;

	
	//Generate a new menent change when called. Used to make a turn not feel artificial in video games. 
	private float RandomMovement()
	{
		return Random.Range(0.25f, movementRandomMax);
	}

	//Generate a new rotation change when called. Used to make a turn not feel artificial in video games. 
	private float RandomRotation()
	{
		return Random.Range(-rotationRandom, rotationRandom);
	}

	public void SetPlayerControl(bool enabled)
	{
		playerControl = enabled;
	}

	void Start ()
	{
		//Get Components Character Controller components attached to this game object
		character = GetComponent<CharacterController>();
	}
	
	void Update ()
	{	
		//Gets the vertical value of the keyboard/joystick
		float vert = playerControl ? Input.GetAxis("Vertical") : 0.0f;
		
		//Gradually increases this value to 1
		lerpVert = Mathf.Lerp (lerpVert, vert, Time.deltaTime * movementDamping);
		
		//The horizontal movement of the analogue stick.
		float horz = playerControl ? Input.GetAxis("Horizontal") : 0.0f;
		
		//Applies a random rotation change when moving forwards and backwards.
		float rotation = vert != 0 ? horz + RandomRotation(): horz;
		
		//Adds the subtle rotational change on top of players rotation value
		Vector3 rot = transform.eulerAngles + new Vector3(0, rotation * rotationSpeed, 0);
		
		//Smoothly applies that change
		Vector3 newRot = Vector3.Lerp(transform.eulerAngles, rot, Time.deltaTime * 8);
		transform.eulerAngles = newRot;
		
		//Check whether on ground or not
		if (character.isGrounded)
		{

		    //Assigns the value to the players movement in a forwards reference frame.
		    moveDirection = new Vector3(0, 0, lerpVert);

			//Assigns the transform direction as the global direction.
		    moveDirection = transform.TransformDirection(moveDirection);
			
			//Checks if the jump button is pressed, assigns uprwards y value to player movement 
		   	if (Input.GetButtonDown("Jump"))
			{
		    		moveDirection.y = jumpSpeed;
			}
		}
		
		//Apply gravity to move the player towards the ground.
		moveDirection.y -= gravity * Time.deltaTime;
		
		//Apply the velocity to the character controller, which is hooked into the physics engine.
		character.Move(moveDirection * moveSpeed * Time.deltaTime);
	}
}
