/*
 * Quits the application while the Escape key is held.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour 
{
	void Update () 
	{
		if (Input.GetKey(KeyCode.Escape)) 
		{  
			Application.Quit();
		}
	}
}
