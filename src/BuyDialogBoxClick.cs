/*
 * Opens the full-version listing when the attached GUITexture is clicked or tapped. On the Windows
 * player, editor and web player it reacts to a left-button release over the texture and opens a
 * web address. On Android it reacts to a single touch ending over the texture and opens a
 * store-scheme address instead.
 */
using System;
using UnityEngine;

[Serializable]
public class BuyDialogBoxClick : MonoBehaviour
{
	public BuyDialogBoxClick()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			if (Input.GetMouseButtonUp(0) && guiTexture.HitTest(Input.mousePosition))
			{
				Application.OpenURL("http://play.google.com/store/apps/details?id=com.examplestudio.CubeTrickFull");
			}
		}
		// Only single-finger touches are handled; any multi-touch frame is ignored.
		if (Application.platform == RuntimePlatform.Android && Input.touchCount == 1)
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Ended)
			{
				if (guiTexture.HitTest(touch.position))
				{
					Application.OpenURL("market://details?id=com.examplestudio.CubeTrickFull");
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
