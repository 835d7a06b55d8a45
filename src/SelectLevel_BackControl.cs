/*
 * Back button on the level-select screen. A left-button release over this GUIText plays the click
 * sound, sends fadeOut to the main camera, waits 0.7 s and loads MainMenu. The main camera must
 * carry an AudioControl.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SelectLevel_BackControl : MonoBehaviour
{
	public SelectLevel_BackControl()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonUp(0) && guiText.HitTest(Input.mousePosition))
		{
			AudioControl audioControl = (AudioControl)Camera.main.GetComponent(typeof(AudioControl));
			audioControl.PlayClick();
			StartCoroutine(FadeOutCoroutine("MainMenu"));
		}
	}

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
