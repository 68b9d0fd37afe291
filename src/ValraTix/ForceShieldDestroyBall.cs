/*
 * Destroys its GameObject lifetime seconds after Start, five by default.
 */
using UnityEngine;

namespace ValraTix
{
	public class ForceShieldDestroyBall : MonoBehaviour {

		public float lifetime = 5;

		void Start () {
			Destroy (gameObject, lifetime);
		}
	}
}
