using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
 	public string texture = "_MainTex";
	float scrollSpeed = 4.0f;
	
	private Vector2 offest = Vector2.zero;
	
	void Update ()
	{
		//Move the texture positition based on speed. 
		offest += Vector2.up * scrollSpeed * Time.deltaTime;
		renderer.material.SetTextureOffset(texture, offest);
	}
}
