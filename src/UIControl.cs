using System;
using UnityEngine;

/// <summary>
/// A level's own UI: the in-level menu and the next-level button of the dialog box.
/// </summary>
[Serializable]
public class UIControl : MonoBehaviour
{
	public GameObject goMenu;

	public GameObject goNextLevel;

	/// <summary>
	/// Shows a hidden menu and hides a shown one; the game is paused while it shows.
	/// </summary>
	public virtual void MenuShowHide()
	{
		bool show = !goMenu.activeSelf;
		goMenu.SetActive(show);
		Time.timeScale = show ? 0f : 1f;
	}

	public virtual void LevelIsComplete(string nameNextLevel)
	{
		BTN_NextLevelControl jsNextLevelControl = (BTN_NextLevelControl)goNextLevel.GetComponent(typeof(BTN_NextLevelControl));
		jsNextLevelControl.OpenNextLevel(nameNextLevel);
	}
}
