/*
 * Plays a dissolve on this Image's own copy of the _Base material, so other Images that use _Base
 * are not changed. Begin sets _DissolveAmount to 0, and Update then raises it toward 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class doCardEffects : MonoBehaviour {
	public GameObject childObj;
	private Image rend;
	private float dissolve;
	private bool animateFX;
	private bool isDone;
	public Material _Base;
	public float dissolveSpeed = 0.01f;
	// Use this for initialization
	void Awake () {
		rend = GetComponent<Image>();
		rend.material = Instantiate(_Base) as Material;

	}
		
	void Update () {
		if(animateFX) {
			rend.material.SetFloat("_DissolveAmount", dissolve);
			if(dissolve < 1) {
				// The step is per frame and is not scaled by Time.deltaTime, so at the default of
				// 0.01 the dissolve takes about 100 frames whatever the frame rate.
				dissolve += dissolveSpeed;
			}
			else {
				animateFX = false;
				isDone = true;
			}
		}
	}

	public void Begin() {
		animateFX = true;
		isDone = false;
		dissolve = 0;
		rend.material.SetFloat("_DissolveAmount", dissolve);
	}

	public void Reset () {
		dissolve = 0 ;
		if (rend != null) {
			rend.material.SetFloat("_DissolveAmount", dissolve);
		}
	}
}
