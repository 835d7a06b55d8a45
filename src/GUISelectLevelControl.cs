/*
 * Drives the level-select screen. Start restores the saved zone and styles each level cube from
 * its saved state. Update turns pointer input into either a zone swipe or a level pick. Level
 * state is kept in PlayerPrefs under the cube's object name: 0 hides the cube's children and
 * cannot be loaded, while 1 and 2 can be loaded, and 2 also gets the complete material. A press
 * records startPos and a release records endPos; the gesture is then handled once as a swipe or a
 * tap.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GUISelectLevelControl : MonoBehaviour
{
	private Ray ray;

	private RaycastHit hit;

	public Material LockedMaterial;

	public Material NotFoundedMaterial;

	public Material NotComplitedMaterial;

	public int LevelCount;

	private Vector2 startPos;

	private Vector2 endPos;

	private bool signX;

	private float distX;

	/// <summary>
	/// Minimum horizontal travel in screen pixels (40 by default) for a gesture to count as a swipe
	/// rather than a tap.
	/// </summary>
	public float minDist;

	/// <summary>
	/// Set on release to mark a finished press/release pair, and cleared after Update consumes it,
	/// so each gesture is acted on once.
	/// </summary>
	private bool HasMoveData;

	public GameObject sourceMusicManager;

	public GUISelectLevelControl()
	{
		LevelCount = 30;
		minDist = 40f;
	}

	public virtual void Start()
	{
		// The saved zone is reached by animating from zone 1. The label changes only if SelectZone
		// started a clip, so a saved zone of 1 leaves the label as authored.
		int savedZone = 1;
		SelectLevel_Animation selectLevel_Animation;
		GameObject gameObject;
		if (PlayerPrefs.HasKey("CurrentZone"))
		{
			savedZone = PlayerPrefs.GetInt("CurrentZone");
			selectLevel_Animation = (SelectLevel_Animation)Camera.main.GetComponent(typeof(SelectLevel_Animation));
			if (selectLevel_Animation.SelectZone(1, savedZone))
			{
				gameObject = GameObject.FindGameObjectWithTag("ZoneName");
				gameObject.guiText.text = "ZONE " + savedZone.ToString();
			}
		}
		else
		{
			PlayerPrefs.SetInt("CurrentZone", 1);
		}
		// Level 1-1 is stored as state 1 on first run, so at least that level can be loaded.
		if (!PlayerPrefs.HasKey("Level 1-1"))
		{
			PlayerPrefs.SetInt("Level 1-1", 1);
		}
		int levelState = default(int);
		Transform transform;
		IEnumerator enumerator;
		foreach (GameObject cubeLevel in GameObject.FindGameObjectsWithTag("CubeLevel"))
		{
			// A cube whose name is not a loadable scene gets the not-found material and is skipped
			// before any preference is read or written.
			if (!Application.CanStreamedLevelBeLoaded(cubeLevel.name))
			{
				cubeLevel.renderer.material = NotFoundedMaterial;
				continue;
			}
			// On first sight of a level, its children are hidden and state 0 is stored, so later
			// visits take the stored-state path below.
			if (!PlayerPrefs.HasKey(cubeLevel.name))
			{
				// Walks the cube's direct child transforms, coercing any item that is not already
				// a Transform before the cast.
				enumerator = UnityRuntimeServices.GetEnumerator(cubeLevel.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					transform = (Transform)current;
					transform.gameObject.SetActive(false);
					UnityRuntimeServices.Update(enumerator, transform);
				}
				PlayerPrefs.SetInt(cubeLevel.name, 0);
				continue;
			}
			levelState = PlayerPrefs.GetInt(cubeLevel.name);
			if (levelState == 0)
			{
				enumerator = UnityRuntimeServices.GetEnumerator(cubeLevel.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					transform = (Transform)current;
					transform.gameObject.SetActive(false);
					UnityRuntimeServices.Update(enumerator, transform);
				}
			}
			else if (levelState == 2)
			{
				// For a completed level, each child takes CompleteMaterial from the cube's
				// SelectLevel_Properties, which must be present on that cube.
				SelectLevel_Properties selectLevel_Properties = (SelectLevel_Properties)cubeLevel.GetComponent(typeof(SelectLevel_Properties));
				enumerator = UnityRuntimeServices.GetEnumerator(cubeLevel.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					transform = (Transform)current;
					transform.gameObject.renderer.material = selectLevel_Properties.CompleteMaterial;
					UnityRuntimeServices.Update(enumerator, transform);
				}
			}
		}
	}

	public virtual void Update()
	{
		// The AudioControl on this object is needed by both the Escape path and the pick path.
		AudioControl audioControl = (AudioControl)GetComponent(typeof(AudioControl));
		if (Input.GetMouseButtonDown(0))
		{
			startPos = Input.mousePosition;
			HasMoveData = false;
		}
		if (Input.GetMouseButtonUp(0))
		{
			endPos = Input.mousePosition;
			// signX is true when the release is right of the press. Example: press at x=100 and
			// release at x=180 give distX 80 ≥ 40 with signX true, so MoveLeft runs.
			signX = Mathf.Sign(endPos.x - startPos.x) > 0;
			HasMoveData = true;
		}
		// A single touch feeds the same fields as the mouse, so either input source can complete a
		// gesture.
		if (Input.touchCount == 1)
		{
			Touch touch = Input.touches[0];
			switch (touch.phase)
			{
				case TouchPhase.Began:
				{
					startPos = touch.position;
					HasMoveData = false;
					break;
				}
				case TouchPhase.Ended:
				{
					endPos = touch.position;
					signX = Mathf.Sign(endPos.x - startPos.x) > 0;
					HasMoveData = true;
					break;
				}
			}
		}
		// Escape plays a click and returns to MainMenu, independent of any gesture in progress.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			audioControl.PlayClick();
			StartCoroutine(FadeOutCoroutine("MainMenu"));
		}
		if (HasMoveData)
		{
			distX = Mathf.Abs(startPos.x - endPos.x);
			if (distX >= minDist)
			{
				SelectLevel_Animation selectLevel_Animation = (SelectLevel_Animation)Camera.main.GetComponent(typeof(SelectLevel_Animation));
				if (signX)
				{
					selectLevel_Animation.MoveLeft();
				}
				else
				{
					selectLevel_Animation.MoveRight();
				}
			}
			else
			{
				// A short gesture is treated as a tap. The name of the collider's object under the
				// pointer is the candidate level, and obj stays empty when nothing is hit.
				string obj = string.Empty;
				if (Input.GetMouseButtonUp(0))
				{
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast(ray, out hit))
					{
						obj = hit.collider.gameObject.name;
					}
				}
				if (Input.touchCount == 1)
				{
					Touch touch = Input.touches[0];
					if (touch.phase == TouchPhase.Began)
					{
						ray = Camera.main.ScreenPointToRay(touch.position);
						if (Physics.Raycast(ray, out hit))
						{
							obj = hit.collider.gameObject.name;
						}
					}
				}
				if (obj != string.Empty)
				{
					SelectLevel_Animation selectLevel_Animation = (SelectLevel_Animation)gameObject.GetComponent(typeof(SelectLevel_Animation));
					DemoSelectLevelControl demoSelectLevelControl = (DemoSelectLevelControl)gameObject.GetComponent(typeof(DemoSelectLevelControl));
					// Demo builds accept picks only in zone 1; full builds accept any zone.
					if ((demoSelectLevelControl.isDemo && selectLevel_Animation.CurrentZone == 1) || !demoSelectLevelControl.isDemo)
					{
						audioControl.PlayClick();
						if (PlayerPrefs.HasKey(obj))
						{
							int levelState = PlayerPrefs.GetInt(obj);
							// Only states 1 and 2 load the level. State 0 or a missing key just
							// plays the click.
							if (levelState == 2 || levelState == 1)
							{
								StartCoroutine(FadeOutCoroutine(obj));
							}
						}
					}
				}
			}
			HasMoveData = false;
		}
	}

	public virtual IEnumerator FadeOutCoroutine(string sLevelName)
	{
		Camera.main.SendMessage("fadeOut");
		yield return new WaitForSeconds(0.7f);
		Application.LoadLevel(sLevelName);
	}

	/// <summary>
	/// Repeats without end: each pass waits for a Fade.use.Colors coroutine given the material's
	/// current color, grey and 1.5. It stops only when the coroutine is stopped or its host is
	/// destroyed.
	/// </summary>
	public virtual IEnumerator BlinkCoroutine(GameObject BlinkObject)
	{
		for (; ; )
		{
			yield return StartCoroutine_Auto(Fade.use.Colors(BlinkObject.renderer.material, new Color[2]
			{
				BlinkObject.renderer.material.color,
				Color.grey
			}, 1.5f, false));
		}
	}

	public virtual void Main()
	{
	}
}
