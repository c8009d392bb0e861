using UnityEngine;

public class PlayerHead : MonoBehaviour
{
	public OVRCameraController vrCameraController;
	public Camera cam;
	private float targetFOV;
	private float currentFOV;
	private bool zoom;
	private float defaultFOV = 110;
	private float zoomFOV = 65;
	private float zoomRate = 4;
	
      void ToggleZoom()
	{
		zoom = !zoom;
	}
	
	
	void Start ()
	{			
		defaultFOV = vrCameraController ? defaultFOV : 60;
		zoomFOV = vrCameraController ? zoomFOV : 30;
		targetFOV = defaultFOV;
		currentFOV = targetFOV;
	}
	
	void Update ()
	{	
		//If zoom is active set FOV to zoom else set it to default value.  
		targetFOV = zoom ? zoomFOV : defaultFOV;
		
		//Lerp FOV to new value
		currentFOV = Mathf.Lerp(currentFOV, targetFOV, Time.deltaTime * zoomRate);

		//Apply FOV to both VR Cam and Desktop Cam. We could just apply to what is active, but it shows a neat characteristic of implementing VR support into your games when added features apply to both.
		if(vrCameraController)	
			vrCameraController.SetVerticalFOV(currentFOV);
		
		if(cam) 
			cam.fieldOfView = currentFOV;
		
		//Zoom input
		if(Input.GetButtonDown("Zoom"))
			ToggleZoom();		
	}
}
