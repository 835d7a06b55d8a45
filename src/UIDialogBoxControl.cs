using System;
using UnityEngine;

[Serializable]
public class UIDialogBoxControl : MonoBehaviour
{
	/// <summary>
	/// Shows or hides every child of the dialog box.
	/// </summary>
	public virtual void ShowDialogBox(bool show)
	{
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(show);
		}
	}
}
