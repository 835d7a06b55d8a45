/*
 * In demo mode, every child of the buy item is shown while the level-select camera is outside zone
 * 1, and hidden again once it is back in zone 1. currectState records that the children were
 * shown, so the hide loop runs once per return rather than every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class DemoSelectLevelControl : MonoBehaviour
{
	public bool isDemo;

	public bool currectState;

	public GameObject goBuyItem;

	private SelectLevel_Animation jsSLA;

	public DemoSelectLevelControl()
	{
	}

	public virtual void Start()
	{
		// A SelectLevel_Animation must be on the same object, because Update reads it every frame.
		jsSLA = (SelectLevel_Animation)gameObject.GetComponent(typeof(SelectLevel_Animation));
	}

	public virtual void Update()
	{
		if (isDemo && jsSLA.CurrentZone != 1)
		{
			for (int i = 0; i < goBuyItem.transform.childCount; i++)
			{
				goBuyItem.transform.GetChild(i).gameObject.SetActive(true);
			}
			currectState = true;
			return;
		}
		else
		{
			if (!currectState)
			{
				return;
			}
			else
			{
				for (int i = 0; i < goBuyItem.transform.childCount; i++)
				{
					goBuyItem.transform.GetChild(i).gameObject.SetActive(false);
				}
				currectState = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
