/*
 * Right arrow on the level-select screen. A left-button press over this GUIText plays a click and
 * asks the main camera's SelectLevel_Animation to move one zone right, wrapping from the last zone
 * to 1. The click plays even when the move is refused because a clip is still running.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectLevel_Right_arrow : MonoBehaviour
{
	public SelectLevel_Right_arrow()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0) && guiText.HitTest(Input.mousePosition))
		{
			AudioControl audioControl = (AudioControl)Camera.main.GetComponent(typeof(AudioControl));
			audioControl.PlayClick();
			SelectLevel_Animation selectLevel_Animation = (SelectLevel_Animation)Camera.main.GetComponent(typeof(SelectLevel_Animation));
			selectLevel_Animation.MoveRight();
		}
	}

	public virtual void Main()
	{
	}
}
