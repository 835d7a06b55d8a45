using System;
using UnityEngine;

/// <summary>
/// Turns a level's camera in quarter turns about the vertical through the board's centre. State 1
/// looks along -x; each step up turns it 90 degrees the way that _LevelControl.RotateVector3 turns
/// the moves, so Up always moves the cubes away from the camera.
/// </summary>
[Serializable]
public class CameraControl : MonoBehaviour
{
	public Vector3 RotationCenter;

	private int CurrentRotationState;

	public CameraControl()
	{
		CurrentRotationState = 1;
	}

	public virtual int GetCurrentRotationState()
	{
		return CurrentRotationState;
	}

	/// <summary>
	/// Vector3.right steps the state up and Vector3.left down, wrapping between 4 and 1.
	/// </summary>
	public virtual void RotateCam(Vector3 direction)
	{
		float angle;
		if (direction == Vector3.right)
		{
			CurrentRotationState = CurrentRotationState == 4 ? 1 : CurrentRotationState + 1;
			angle = 90;
		}
		else
		{
			CurrentRotationState = CurrentRotationState == 1 ? 4 : CurrentRotationState - 1;
			angle = -90;
		}
		transform.RotateAround(RotationCenter, Vector3.up, angle);
		AudioControl jsAudioControl = (AudioControl)GetComponent(typeof(AudioControl));
		jsAudioControl.PlayRotateCam();
	}
}
