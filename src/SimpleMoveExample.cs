using UnityEngine;

//Very simple, very bad random movement technique with interpolation
public class SimpleMoveExample : MonoBehaviour {

	private Vector3 m_previous;
	private Vector3 m_target;
	private Vector3 m_originalPosition;
	public Vector3 BoundingVolume = new Vector3(3,1,3);
	public float Speed = 10;

	//On level start
	void Start () 
	{
		m_originalPosition = transform.position;
		m_previous = transform.position;
		m_target = transform.position;
	}

	/// <summary>
	/// Each frame closes the fraction Time.deltaTime * Speed of the remaining gap. At 60 fps and
	/// Speed 10 that is about a sixth, so movement slows near the target.
	/// </summary>
	void Update () 
	{
		//Slerp to the position, from previous to target, t is the time between
		transform.position = Vector3.Slerp(m_previous, m_target, Time.deltaTime * Speed);

		//Store the current position
		m_previous = transform.position;

		//Make sure that we are close enough to the target for another one to be generated
		if(Vector3.Distance(m_target, transform.position) < 0.1f)
		{
			// The new target is 0.7 to 4 units away, then clamped into a box of plus or minus
			// BoundingVolume around the start, so a step can end up shorter.
			m_target = transform.position + Random.onUnitSphere * Random.Range(0.7f, 4.0f);
			m_target.Set(
				Mathf.Clamp(m_target.x, m_originalPosition.x - BoundingVolume.x, m_originalPosition.x + BoundingVolume.x),
				Mathf.Clamp(m_target.y, m_originalPosition.y - BoundingVolume.y, m_originalPosition.y + BoundingVolume.y),
				Mathf.Clamp(m_target.z, m_originalPosition.z - BoundingVolume.z, m_originalPosition.z + BoundingVolume.z)
				);
		}
	}
}
