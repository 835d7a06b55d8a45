/*
 * Fades this object's material between Color1 and Color2 without end, waiting for each
 * Fade.use.Colors run, given 1.5 as its time, before starting the next.
 */
using UnityEngine;

using System;

using System.Collections;

using System.Collections.Generic;

using UnityScript.Lang;



[Serializable]

public class NewBehaviourScript : MonoBehaviour

{

	public Color Color1;

	public Color Color2;

	public NewBehaviourScript()

	{}

	public virtual IEnumerator Start()

	{

		while (true)

			yield return StartCoroutine_Auto(Fade.use.Colors(this.gameObject.renderer.material, new Color[] {Color1, Color2}, 1.5f, false));

	}

	public virtual void Update()

	{}

}
