/*
 * The static helpers reset a GameObject's local transform or copy values into it. The instance
 * helpers copy one RenderTexture into another through a material by drawing a textured quad over
 * the whole target with immediate-mode GL.
 */
using UnityEngine;

public class OVRUtils
{
	public OVRUtils() {}

	// Static members
	public static void SetLocalTransformIdentity(ref GameObject gameObject)
	{
		// Moves the object to its parent's origin with no rotation and unit scale.
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localRotation  = Quaternion.identity;
		gameObject.transform.localScale = Vector3.one;
	}

	public static void SetLocalTransform(ref GameObject gameObject, ref Transform xfrm)
	{
		gameObject.transform.localPosition = xfrm.position;
		gameObject.transform.localRotation  = xfrm.rotation;    
		gameObject.transform.localScale = xfrm.localScale;
	}

	public void Blit(RenderTexture source, RenderTexture dest, Material material, bool flip)
	{
		RenderTexture.active = dest;
		// Binds source as the global _MainTex so that every material pass samples it.
		source.SetGlobalShaderProperty("_MainTex");
		// PopMatrix at the end restores the matrices saved here.
		GL.PushMatrix();
		GL.LoadOrtho(); // Note: z value of vertices don't make a difference because we are using ortho projection

		// Draws one quad per shader pass, each pass drawn over the earlier output in dest.
		for (int i = 0; i < material.passCount; i++) {
			material.SetPass(i);
			DrawQuad(flip);
		}

		GL.PopMatrix();
	}

	public void DrawQuad(bool flip)
	{
     
		GL.Begin(GL.QUADS);
		// Vertices span 0 to 1, which is the whole ortho viewport. With flip, vertex y=0 samples
		// v=1 and y=1 samples v=0, so the image is mirrored vertically.
		if (flip) {
			GL.TexCoord2(0.0f, 1.0f);
			GL.Vertex3(0.0f, 0.0f, 0.1f);
			               
			GL.TexCoord2(1.0f, 1.0f);
			GL.Vertex3(1.0f, 0.0f, 0.1f);
			               
			GL.TexCoord2(1.0f, 0.0f);
			GL.Vertex3(1.0f, 1.0f, 0.1f);
			               
			GL.TexCoord2(0.0f, 0.0f);
			GL.Vertex3(0.0f, 1.0f, 0.1f);
		} else {
			GL.TexCoord2(0.0f, 0.0f);
			GL.Vertex3(0.0f, 0.0f, 0.1f);
			               
			GL.TexCoord2(1.0f, 0.0f);
			GL.Vertex3(1.0f, 0.0f, 0.1f);
			               
			GL.TexCoord2(1.0f, 1.0f);
			GL.Vertex3(1.0f, 1.0f, 0.1f);
			               
			GL.TexCoord2(0.0f, 1.0f);
			GL.Vertex3(0.0f, 1.0f, 0.1f);
		}
		GL.End();
	}
}
