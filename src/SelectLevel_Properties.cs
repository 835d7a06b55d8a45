/*
 * Holds the material that GUISelectLevelControl applies to a level cube's children once that
 * level's saved state is 2.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectLevel_Properties : MonoBehaviour
{
	public Material CompleteMaterial;

	public SelectLevel_Properties()
	{
	}

	public virtual void Main()
	{
	}
}
