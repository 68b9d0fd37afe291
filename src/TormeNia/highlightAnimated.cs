using UnityEngine;

namespace TormeNia {
	//simply changes the _Highlight value inside the shader
	public class highlightAnimated : MonoBehaviour {
	
		private Material mat;

	    // Use this for initialization
	    void Start ()
		{
			mat = GetComponent<Renderer>().material; //create a instance of the material to prevent it changes for all objects using the same material
		}

		/// <summary>
		/// Mouse enter and exit only fire on objects that have a collider.
		/// </summary>
		void OnMouseEnter()
		{
			switchhighlighted(true);
		}

		void OnMouseExit()
		{
			switchhighlighted(false);
		}

		void switchhighlighted(bool highlighted)
		{
			// The shader gets 1 while the mouse is over the object and 0 otherwise.
			mat.SetFloat("_Highlighted", (highlighted)?1:0);				
		}
	}
}
