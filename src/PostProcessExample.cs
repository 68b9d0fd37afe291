using UnityEngine;

//Basic and really crappy example of a pixellation effect
[ExecuteInEditMode]
public class PostProcessExample : MonoBehaviour {

	/// <summary>
	/// OnRenderImage is only called when this sits on an object with a Camera.
	/// </summary>
	public Material PostProcessMat;

	// Use this for initialization
	void Awake () 
	{
		//Early out if the script isn't attached properly to the material
		if (PostProcessMat == null) 
		{
			// A disabled script gets no OnRenderImage calls, so Blit is not reached without a
			// material.
			enabled = false;
		} 
		else 
		{
			//This is a nasty hack because the _MainTex slot on a material cannot be set, it's considered "protected".  Setting it to itself has the same effect.
			PostProcessMat.mainTexture = PostProcessMat.mainTexture;
		}
	}

	//Called after the rendering is complete, but before the Hud is displayed, you can do pretty much what you like
	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		//The nasty pixel blit will now occur with the pixellation shader effect
		Graphics.Blit(src, dest, PostProcessMat);
	}
}
