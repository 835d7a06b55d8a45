using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Fade : MonoBehaviour
{
	[NonSerialized]
	public static Fade use;

	public virtual void Awake()
	{
		use = this;
	}

	/// <summary>
	/// Fades the material's colour through the colours in turn and back to the first within time:
	/// once, or over and over with repeat. A pass ends on the colour that it began with.
	/// </summary>
	public virtual IEnumerator Colors(Material material, Color[] colorRange, float time, bool repeat)
	{
		float stepTime = time / colorRange.Length;
		do
		{
			for (int i = 0; i < colorRange.Length; i++)
			{
				Color from = colorRange[i];
				Color to = colorRange[(i + 1) % colorRange.Length];
				for (float t = 0; t < 1; )
				{
					t += Time.deltaTime / stepTime;
					material.color = Color.Lerp(from, to, t);
					yield return null;
				}
			}
		}
		while (repeat);
	}
}
