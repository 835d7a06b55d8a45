/*
 * Plays short interface sounds through the object's AudioSource, gated by a saved sound on/off
 * preference. Each Play method first checks SoundState. It returns without playing if sound is off
 * or the source is already playing, so overlapping requests are dropped rather than queued. Each
 * method assigns its own clip and sets the volume before playing.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioControl : MonoBehaviour
{
	public AudioClip AudioRotateCube;

	public AudioClip AudioClick;

	public AudioClip AudioWin;

	public AudioClip AudioRotateCam;

	public AudioControl()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// A missing "SoundState" key counts as enabled, and 1 is written so later reads agree. Any
	/// stored value other than 1 means off.
	/// </summary>
	public virtual bool SoundState()
	{
		bool flag = false;
		if (!PlayerPrefs.HasKey("SoundState"))
		{
			PlayerPrefs.SetInt("SoundState", 1);
			flag = true;
		}
		else if (PlayerPrefs.GetInt("SoundState") == 1)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		return flag;
	}

	public virtual void PlayRotateCube()
	{
		// The isPlaying check means that a click during a longer sound, such as the win clip, is
		// silently skipped.
		if (!SoundState() || audio.isPlaying)
		{
			return;
		}
		else
		{
			audio.clip = AudioRotateCube;
			audio.volume = 0.7f;
			audio.Play();
			return;
		}
	}

	public virtual void PlayClick()
	{
		if (!SoundState() || audio.isPlaying)
		{
			return;
		}
		else
		{
			audio.clip = AudioClick;
			audio.volume = 0.7f;
			audio.Play();
			return;
		}
	}

	public virtual void PlayRotateCam()
	{
		if (!SoundState() || audio.isPlaying)
		{
			return;
		}
		else
		{
			audio.clip = AudioRotateCam;
			audio.volume = 3f;
			audio.Play();
			return;
		}
	}

	public virtual void PlayWin()
	{
		if (!SoundState() || audio.isPlaying)
		{
			return;
		}
		else
		{
			audio.clip = AudioWin;
			audio.volume = 1f;
			audio.Play();
			return;
		}
	}

	public virtual void Main()
	{
	}
}
