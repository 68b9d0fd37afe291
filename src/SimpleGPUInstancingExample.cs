/*
 * Spawns 1000 Prefab copies on Awake and colours each through its own MaterialPropertyBlock,
 * without per-object material copies.
 */
using UnityEngine;

//Basic example of GPU instancing
public class SimpleGPUInstancingExample : MonoBehaviour {

	public Transform Prefab;
	public Material InstancedMaterial;

	void Awake () 
	{
		//Enable instancing on the instanced material
		InstancedMaterial.enableInstancing = true;

		int boundary = 5;

		for(int i = 0;i<1000;i++)
		{
			// The integer Random.Range excludes its maximum, so x and z are whole numbers from -5
			// to 4, and y runs from 0 to 9.
			Transform go = Instantiate (Prefab, new Vector3 (Random.Range (-boundary, boundary), boundary + Random.Range (-boundary, boundary), Random.Range (-boundary, boundary)), Quaternion.identity);


			MaterialPropertyBlock properties = new MaterialPropertyBlock ();

			Color c = new Color (Random.Range (0f, 1f), Random.Range (0f, 1f), Random.Range (0f, 1f));
			properties.SetColor ("_Color", c);

			go.GetComponent<MeshRenderer> ().SetPropertyBlock (properties);
		}
	}
}
