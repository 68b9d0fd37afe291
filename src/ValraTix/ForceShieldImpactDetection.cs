/*
 * Feeds collision points to its own material instance as _HitPosition, along with a _HitTime that
 * drops from 500 by 1000 per second and reaches zero in half a second.
 */
using UnityEngine;

namespace ValraTix {
	public class ForceShieldImpactDetection : MonoBehaviour {
		
		private float hitTime = 0;
		private Material mat;
		
		void Start ()
		{
			mat = GetComponent<Renderer>().material; //create an instance of the material
		}
		
		void Update ()
		{
			if(hitTime > 0)
			{
				hitTime -= Time.deltaTime * 1000.0f;
				if(hitTime < 0)
					hitTime = 0;
			
				mat.SetFloat("_HitTime", hitTime);
			}
		}
		
		void OnCollisionEnter(Collision collision)
		{
			// Each contact overwrites the one before it, so the final contact's point is used.
			foreach(ContactPoint hit in collision.contacts)
			{
				mat.SetVector("_HitPosition", transform.InverseTransformPoint(hit.point));
				hitTime = 500;
				mat.SetFloat("_HitTime", hitTime);
			}
		}
	}
}
