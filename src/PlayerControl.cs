using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A player cube. A move rolls it one cell along Vector3.Cross(move, Vector3.up): left to -z, right
/// to +z, back to +x and forward to -x.
/// </summary>
[Serializable]
public class PlayerControl : MonoBehaviour
{
	public bool HasFinished;

	public float MoveTime;

	private bool CanMove;

	private bool IsMoving;

	private Vector3 StartPosition;

	private RaycastHit hit;

	public PlayerControl()
	{
		MoveTime = 0.3f;
	}

	public virtual void Start()
	{
		StartPosition = transform.position;
	}

	/// <summary>
	/// A moving cube stays, and so does one facing a wall. One facing another cube follows it only
	/// if that cube may move; being further ahead, it was checked first.
	/// </summary>
	public virtual IEnumerator CheckPosibleMoves(Vector3 move)
	{
		CanMove = !IsMoving;
		if (CanMove && Physics.Raycast(transform.position, Vector3.Cross(move, Vector3.up), out hit, 1f))
		{
			PlayerControl jsPlayerControl = (PlayerControl)hit.collider.gameObject.GetComponent(typeof(PlayerControl));
			CanMove = jsPlayerControl != null && jsPlayerControl.CanMove;
		}
		yield break;
	}

	/// <summary>
	/// Carries out the move that CheckPosibleMoves decided, then tells whether the cube stands on a
	/// finish tile.
	/// </summary>
	public virtual IEnumerator StartMove(Vector3 move)
	{
		if (!CanMove)
		{
			yield break;
		}
		CanMove = false;
		IsMoving = true;
		AudioControl jsAudioControl = (AudioControl)Camera.main.GetComponent(typeof(AudioControl));
		jsAudioControl.PlayRotateCube();
		Vector3 from = transform.position;
		Vector3 direction = Vector3.Cross(move, Vector3.up);
		float time = 0;
		// ResetPosition clears IsMoving, which ends the move where the cube then stands.
		while (IsMoving)
		{
			time += Time.deltaTime;
			if (time < MoveTime)
			{
				transform.position = from + direction * (time / MoveTime);
				yield return null;
			}
			else
			{
				transform.position = from + direction;
				IsMoving = false;
				HasFinished = Physics.Raycast(transform.position, Vector3.down, out hit, 1f) && hit.collider.gameObject.tag == "CubeFinish";
			}
		}
	}

	public virtual void ResetPosition()
	{
		transform.position = StartPosition;
		CanMove = false;
		IsMoving = false;
		HasFinished = false;
	}
}
