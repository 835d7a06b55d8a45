/*
 * Moves the level-select camera between zones 1 to maxZones (4) by playing named Animation clips.
 * MoveLeft and MoveRight read the zone from the "CurrentZone" preference, pick the neighbour with
 * wraparound, and call SelectZone. Only when SelectZone succeeds do they save the new zone and
 * relabel the ZoneName object. Clips are named for ascending pairs only, "zoneA-B" with A<B, and a
 * descending move plays the same clip backwards.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class SelectLevel_Animation : MonoBehaviour
{
	public string nameCurrentAnimation;

	private int maxZones;

	public int CurrentZone;

	public SelectLevel_Animation()
	{
		maxZones = 4;
		CurrentZone = 1;
	}

	public virtual void MoveLeft()
	{
		int nextZone = 1;
		// Nothing happens while no "CurrentZone" preference exists.
		if (!PlayerPrefs.HasKey("CurrentZone"))
		{
			return;
		}
		else
		{
			CurrentZone = PlayerPrefs.GetInt("CurrentZone");
			// Wraps from zone 1 to maxZones (1 -> 4); otherwise steps down by one.
			if (CurrentZone == 1)
			{
				nextZone = maxZones;
			}
			else
			{
				nextZone = CurrentZone - 1;
			}
			if (SelectZone(CurrentZone, nextZone))
			{
				PlayerPrefs.SetInt("CurrentZone", nextZone);
				GameObject gameObject = GameObject.FindGameObjectWithTag("ZoneName");
				gameObject.guiText.text = "ZONE " + nextZone.ToString();
			}
		}
	}

	public virtual void MoveRight()
	{
		int nextZone = 1;
		if (!PlayerPrefs.HasKey("CurrentZone"))
		{
			return;
		}
		else
		{
			CurrentZone = PlayerPrefs.GetInt("CurrentZone");
			// Wraps from maxZones back to 1 (4 -> 1); otherwise steps up by one.
			if (CurrentZone == maxZones)
			{
				nextZone = 1;
			}
			else
			{
				nextZone = CurrentZone + 1;
			}
			if (SelectZone(CurrentZone, nextZone))
			{
				PlayerPrefs.SetInt("CurrentZone", nextZone);
				GameObject gameObject = GameObject.FindGameObjectWithTag("ZoneName");
				gameObject.guiText.text = "ZONE " + nextZone.ToString();
			}
		}
	}

	/// <summary>
	/// Returns false while the last started clip is still playing, or when both zones are equal, so
	/// input during a transition is dropped. Example: SelectZone(4, 1) builds "zone1-4", sets speed
	/// -1 and time to the clip length, and plays it from its end back to its start. CurrentZone is
	/// set to EndZone at once, not when the clip finishes.
	/// </summary>
	public virtual bool SelectZone(int StartZone, int EndZone)
	{
		int num = default(int);
		if (animation.IsPlaying(nameCurrentAnimation))
		{
			num = 0;
		}
		else if (StartZone == EndZone)
		{
			num = 0;
		}
		else
		{
			string text = "zone";
			bool reverse = default(bool);
			if (StartZone < EndZone)
			{
				text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(StartZone.ToString(), "-"), EndZone.ToString()));
				reverse = false;
			}
			else
			{
				text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(EndZone.ToString(), "-"), StartZone.ToString()));
				reverse = true;
			}
			nameCurrentAnimation = text;
			if (!reverse)
			{
				animation[text].speed = 1f;
				animation[text].time = 0f;
				animation.Play(text);
			}
			else
			{
				animation[text].speed = -1f;
				animation[text].time = animation[text].length;
				animation.Play(text);
			}
			CurrentZone = EndZone;
			num = 1;
		}
		return num != 0;
	}

	/// <summary>
	/// Reports whether the clip last chosen by SelectZone is still playing.
	/// </summary>
	public virtual bool NowAnimation()
	{
		return animation.IsPlaying(nameCurrentAnimation);
	}

	public virtual void Main()
	{
	}
}
