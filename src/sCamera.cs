/*
 * Follows the current human player from a fixed angle. Awake snaps to _Target, which must already
 * be assigned; Update then retargets each frame and eases toward it with SmoothDamp.
 */
using UnityEngine;

public class sCamera : MonoBehaviour
{
	/// <summary>
	/// Keeps SmoothDamp's velocity across frames.
	/// </summary>
	Vector3 velocity = Vector3.zero;
	//using to initial Camera Offset from player;
	public float dampZ;
	public Transform _Target;
	public float dampX=-30f;
	public float cameraHeight=20f;

	public float _Default_Rot_X=35f;
	public float _Default_Rot_Y=270f;
	public float smoothTime = 0.3f;

	
	private void Awake()
    {
		Vector3 newPos=Vector3.zero;
		// The default dampX of -30 puts the camera 30 units along +x from the target and 20 units
		// up.
		newPos=new Vector3(_Target.position.x - dampX,cameraHeight,_Target.position.z-dampZ);
		transform.position=newPos;
		transform.eulerAngles=new Vector3(_Default_Rot_X,_Default_Rot_Y,0f);
		Camera.main.fieldOfView=12f;
    }


    private void Update()
    {
		_Target=GameplaySimulation.instance.players[GameplaySimulation.instance.currentHumanPlayer].transform;
		Vector3 newPos=Vector3.zero;
		
        newPos= new Vector3(_Target.position.x-dampX,cameraHeight,_Target.position.z-dampZ);
		
		transform.position =Vector3.SmoothDamp(transform.position,newPos,ref velocity,smoothTime);
	
    }
}
