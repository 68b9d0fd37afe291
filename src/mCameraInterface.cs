/*
 * Camera controller contract, driven with a camera Transform during play and on entering or
 * leaving a face-off.
 */
using UnityEngine;

public interface mCameraInterface
{
	void UpdateCameraPlaying(Transform camera_Transform);
	void ForceMove(Transform camera_Transform);
	void TrySetDamp(float val);
	void EnterFaceOff(Transform camera_Transform);
	void ExitFaceOff(Transform camera_Transform);
}
