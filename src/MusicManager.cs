/*
 * Plays background music from a single instance that survives scene loads. Awake keeps the first
 * instance in current and marks it DontDestroyOnLoad, and any later object with this component is
 * destroyed. The surviving instance reads the sound preference once into currentState. Update
 * stops playback while currentState is false; otherwise it starts the next song whenever the
 * source falls silent, wrapping around songs.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicManager : MonoBehaviour
{
	public AudioClip[] songs;

	public int currentSong;

	public bool currentState;

	[NonSerialized]
	public static MusicManager current;

	public MusicManager()
	{
		currentState = true;
	}

	public virtual void Awake()
	{
		// The duplicate's whole GameObject is destroyed, not just this component.
		if (current != null && current != this)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			current = this;
			if (!PlayerPrefs.HasKey("SoundState"))
			{
				PlayerPrefs.SetInt("SoundState", 1);
			}
			currentState = PlayerPrefs.GetInt("SoundState") == 1;
		}
	}

	public virtual void Update()
	{
		if (audio.isPlaying && !currentState)
		{
			audio.Stop();
			currentState = false;
		}
		if (!audio.isPlaying && currentState)
		{
			// The index advances before playing, so starting from 0 the first track is songs[1].
			// With three songs the order is 1, 2, 0, 1, and so on.
			currentSong++;
			if (currentSong >= songs.Length)
			{
				currentSong = 0;
			}
			audio.clip = songs[currentSong];
			audio.Play();
			currentState = true;
		}
	}

	public virtual void Main()
	{
	}
}
