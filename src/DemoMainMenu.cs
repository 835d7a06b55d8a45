/*
 * When the main menu starts, the buy item is shown in demo builds. The "Joystick" preference is
 * set to 1 on first run only, and an existing value is never overwritten.
 */
using System;
using UnityEngine;

[Serializable]
public class DemoMainMenu : MonoBehaviour
{
	public bool isDemo;

	public GameObject goBuyItem;

	public DemoMainMenu()
	{
	}

	public virtual void Start()
	{
		if (isDemo)
		{
			goBuyItem.gameObject.SetActive(true);
		}
		if (PlayerPrefs.HasKey("Joystick"))
		{
			return;
		}
		else
		{
			PlayerPrefs.SetInt("Joystick", 1);
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
