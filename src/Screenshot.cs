/*
 * Saves a timestamped PNG of the game view into a relative screens folder, created if absent, when
 * F1 is pressed in the editor.
 */
using UnityEngine;
using System.IO;

public class Screenshot : MonoBehaviour
{
	void Update ()
	{	
		if(Input.GetKeyDown("f1") && Application.isEditor)
		{
			string timeStamp = System.DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss");
				
			if(!Directory.Exists("screens")) 
			{ Directory.CreateDirectory("screens"); }
			
			Application.CaptureScreenshot("screens/Screenshot_" + timeStamp + ".png");	
		}
		
	}
}
