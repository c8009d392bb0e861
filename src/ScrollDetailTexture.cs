using UnityEngine;

public class ScrollDetailTexture : MonoBehaviour
{
 	float scrollSpeed = 4.0f;	//How fast the texture moves  
	private Vector2 offest = Vector2.zero;

	void Update ()
	{
		//Move the texture positition based on speed. 
		offest += Vector2.up * scrollSpeed * Time.deltaTime;
		renderer.material.SetTextureOffset("_DetailTex", offest);
	}
}
