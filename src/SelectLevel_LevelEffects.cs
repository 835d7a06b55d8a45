/*
 * Spins the object about its local up axis at 30 degrees per second; scaling by Time.deltaTime
 * keeps the speed independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectLevel_LevelEffects : MonoBehaviour
{
	public SelectLevel_LevelEffects()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(Vector3.up * Time.deltaTime * 30f);
	}

	public virtual void Main()
	{
	}
}
