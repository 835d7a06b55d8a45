using System;
using UnityEngine;

/// <summary>
/// Covers the screen with black at alpha: it fades in from black when a scene starts, and out to
/// black over fadeTime when the camera is sent "fadeOut".
/// </summary>
[Serializable]
public class CameraFade : MonoBehaviour
{
	public float fadeTime;

	public float alpha;

	public efadeState fadeState;

	private float fadeElapsed;

	public CameraFade()
	{
		fadeTime = 0.7f;
		alpha = 1f;
		fadeState = efadeState.FadeIn;
	}

	public virtual void fadeOut()
	{
		fadeState = efadeState.FadeOut;
		fadeElapsed = 0f;
	}

	public virtual void Update()
	{
		fadeElapsed += Time.deltaTime;
		float part = Math.Min(fadeElapsed / fadeTime, 1f);
		alpha = fadeState == efadeState.FadeOut ? part : 1f - part;
	}
}
