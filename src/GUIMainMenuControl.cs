/*
 * Handles main-menu buttons; each instance sits on a GUIText and acts according to its own object
 * name. A mouse press or a single touch beginning over the text selects that name. "Play" plays a
 * click, fades out and loads SelectLevel, "BuyFullVersion" opens the full-version listing, and any
 * other name does nothing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUIMainMenuControl : MonoBehaviour
{
	private Ray ray;

	private RaycastHit hit;

	public GUIText _GUIText;

	public GUIMainMenuControl()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		string obj = string.Empty;
		if (Input.GetMouseButtonDown(0) && _GUIText.HitTest(Input.mousePosition))
		{
			obj = gameObject.name;
		}
		if (Input.touchCount == 1)
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began && _GUIText.HitTest(touch.position))
			{
				obj = gameObject.name;
			}
		}
		switch (obj)
		{
			case "Play":
			{
				// The AudioControl must sit on the same object as this button.
				AudioControl audioControl = (AudioControl)GetComponent(typeof(AudioControl));
				audioControl.PlayClick();
				StartCoroutine(FadeOutCoroutine("SelectLevel"));
				break;
			}
			case "BuyFullVersion":
			{
				Application.OpenURL("market://details?id=com.examplestudio.CubeTrickFull");
				break;
			}
			default:
			{
				return;
			}
		}
	}

	/// <summary>
	/// Sends fadeOut to the main camera, waits 0.7 s so the fade is visible, then loads the named
	/// scene.
	/// </summary>
	public virtual IEnumerator FadeOutCoroutine(string sLevelName)
	{
		Camera.main.SendMessage("fadeOut");
		yield return new WaitForSeconds(0.7f);
		Application.LoadLevel(sLevelName);
	}

	public virtual void Main()
	{
	}
}
