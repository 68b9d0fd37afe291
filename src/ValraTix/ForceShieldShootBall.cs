using UnityEngine;

namespace ValraTix {
	public class ForceShieldShootBall : MonoBehaviour {
		public Rigidbody bullet;
		public Transform origshoot;
		public float speed = 1000;
		float distance = 10;

		void Update ()
		{
			if (Input.GetButtonDown ("Fire1")) {
				// Depth 10 puts the aim point ten units in front of the camera, under the mouse.
				Vector3 target = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance);
				target=Camera.main.ScreenToWorldPoint(target);
			
				Rigidbody clone = (Rigidbody) Instantiate (bullet, transform.position, Quaternion.identity);
				clone.transform.LookAt(target);    // rotate bullet facing the target
			
				// The force is added once, so speed acts as a single push whose effect depends on
				// the bullet's mass.
				clone.AddForce (clone.transform.forward * speed);   // forward of the  bullet is facing the target
			}
		}
	}
}
