/*
 * Turns arrow keys or mouse swipes into a move direction, rotates it by the camera's rotation
 * state, sorts the player cubes along it and starts their check and move coroutines in that order;
 * horizontal-only swipes turn the camera instead. Start caches the tagged cubes and sets the
 * finish cubes blinking. Each frame until the level ends it compares the finished players with the
 * finish-cube count, and on a match saves progress and unlocks the next level.
 */
using UnityEngine;

using System;

using System.Collections;

using System.Collections.Generic;

using UnityScript.Lang;



[Serializable]

public class _LevelControl : MonoBehaviour

{

	/// <summary>
	/// Swipe start and end in screen pixels, read on mouse press and release.
	/// </summary>
	private Vector2 startPos;

	private Vector2 endPos;

	private bool signX;

	private bool signY;

	private float distX;

	private float distY;

	/// <summary>
	/// Pixels a swipe must span along an axis for that axis to count.
	/// </summary>
	public float minDist = 40;

	/// <summary>
	/// Set on release and cleared after Update acts on it, so each swipe runs once.
	/// </summary>
	private bool HasMoveData;

	public int CountFinish;

	public bool LevelFinished;

	public Material AltFinishMaterail;

	private GameObject[] goFinish;

	/// <summary>
	/// Reordered in place by StartMovesObjects; every other method reads this shared order.
	/// </summary>
	private GameObject[] goPlayers;

	public GameObject sourceMusicManager;

	private GameObject UIScene;

	private UIControl jsUIControl;

	public virtual void Start()

	{

		goPlayers = GameObject.FindGameObjectsWithTag("PlayerCube");

		goFinish = GameObject.FindGameObjectsWithTag("CubeFinish");

		int index = 0;

		GameObject[] finishObjects = goFinish;

		for (int count = finishObjects.Length; index < count; index++)

			StartCoroutine(BlinkCoroutine(finishObjects[index], AltFinishMaterail));

		CountFinish = goFinish.Length;

		UIScene = GameObject.FindGameObjectWithTag("UIScene");

		jsUIControl = ((UIControl)(UIScene.GetComponent(typeof(UIControl))));

	}

	/// <summary>
	/// Loops forever, each pass fading from the material's color at that moment to altMaterial's
	/// color and waiting for the fade to end.
	/// </summary>
	public virtual IEnumerator BlinkCoroutine(GameObject BlinkObject, Material altMaterial)

	{

		while (true)

			yield return StartCoroutine_Auto(Fade.use.Colors(BlinkObject.renderer.material, new Color[] {BlinkObject.renderer.material.color, altMaterial.color}, 1.5f, false));

	}

	public virtual void ResetPositions()

	{

		PlayerControl jsPlayerControl;

		int index = 0;

		GameObject[] players = goPlayers;

		for (int count = players.Length; index < count; index++)

		{

			jsPlayerControl = ((PlayerControl)(players[index].GetComponent(typeof(PlayerControl))));

			jsPlayerControl.ResetPosition();

		}

	}

	/// <summary>
	/// Turns the direction a quarter step per count above one, cycling forward, right, back, left;
	/// count 3 takes forward to right, then back. Counts of one or less, and other vectors, return
	/// unchanged.
	/// </summary>
	public virtual Vector3 RotateVector3(Vector3 varVector3, int countRotateVector3)

	{

		Vector3 rVector3 = varVector3;

		Vector3 result;

		if (countRotateVector3 == 1) result = rVector3; else 

		{

			for (int i = 2; i <= countRotateVector3; i++)

			{

				Vector3 n = rVector3;

				if(n == Vector3.forward)

				rVector3 = Vector3.right; else if(n == Vector3.right)

				rVector3 = Vector3.back; else if(n == Vector3.back)

				rVector3 = Vector3.left; else if(n == Vector3.left)

				rVector3 = Vector3.forward;

			}

			result = rVector3;

		}

		return result;

	}

	public virtual void StartMovesObjects(Vector3 move)

	{

		CameraControl jsCameraControl;

		jsCameraControl = ((CameraControl)(Camera.main.GetComponent(typeof(CameraControl))));

		int curRotState = jsCameraControl.GetCurrentRotationState();

		move = RotateVector3(move, curRotState);

		int i;

		i = default(int);

		int j;

		j = default(int);

		GameObject curGO = null;

		int maxIndexCur;

		maxIndexCur = default(int);

		i = 0;

		// Selection sort that chooses the next cube among the rest: left picks the lowest z, right
		// the highest z, back the highest x, forward the lowest x; on ties the earlier cube stays.
		for (; (i) < (goPlayers.Length); i++)

		{

			curGO = goPlayers[i];

			maxIndexCur = i;

			j = i + 1;

			for (; j < goPlayers.Length; j++)

			{

				if (move == Vector3.left)

				{

					if (!(goPlayers[j].transform.position.z >= curGO.transform.position.z))

					{

						curGO = goPlayers[j];

						maxIndexCur = j;

					}

				}

				 else if (move == Vector3.right)

				{

					if (!(goPlayers[j].transform.position.z <= curGO.transform.position.z))

					{

						curGO = goPlayers[j];

						maxIndexCur = j;

					}

				}

				 else if (move == Vector3.back)

				{

					if (!(goPlayers[j].transform.position.x <= curGO.transform.position.x))

					{

						curGO = goPlayers[j];

						maxIndexCur = j;

					}

				}

				 else if (move == Vector3.forward)

				{

					if (!(goPlayers[j].transform.position.x >= curGO.transform.position.x))

					{

						curGO = goPlayers[j];

						maxIndexCur = j;

					}

				}

			}

			if (i != maxIndexCur)

			{

				GameObject temp = goPlayers[i];

				goPlayers[i] = goPlayers[maxIndexCur];

				goPlayers[maxIndexCur] = temp;

			}

		}

		PlayerControl jsPlayerControl;

		PlayerControl jsPlayerControlSecond;

		int index = 0;

		GameObject[] players = goPlayers;

		int count;

		// Every check is started before any move, and each coroutine runs to its first yield at
		// once, so all checks take their first step before any move begins.
		for (count = players.Length; index < count; index++)

		{

			jsPlayerControl = ((PlayerControl)(players[index].GetComponent(typeof(PlayerControl))));

			StartCoroutine_Auto(jsPlayerControl.CheckPosibleMoves(move));

		}

		int indexSecond = 0;

		GameObject[] playersSecond = goPlayers;

		int countSecond;

		for (countSecond = playersSecond.Length; indexSecond < countSecond; indexSecond++)

		{

			jsPlayerControlSecond = ((PlayerControl)(playersSecond[indexSecond].GetComponent(typeof(PlayerControl))));

			StartCoroutine_Auto(jsPlayerControlSecond.StartMove(move));

		}

	}

	public virtual void Update()

	{

		// Arrow keys are read only on Windows player, editor and web player.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsWebPlayer)

		{

			if (Input.GetKeyDown(KeyCode.LeftArrow))

				StartMovesObjects(Vector3.left);

			if (Input.GetKeyDown(KeyCode.UpArrow))

				StartMovesObjects(Vector3.forward);

			if (Input.GetKeyDown(KeyCode.RightArrow))

				StartMovesObjects(Vector3.right);

			if (Input.GetKeyDown(KeyCode.DownArrow))

				StartMovesObjects(Vector3.back);

		}

		// Swipes are read only when the Joystick preference exists and is not 1; without that key
		// they are ignored.
		if (PlayerPrefs.HasKey("Joystick") && PlayerPrefs.GetInt("Joystick") != 1)

		{

			if (Input.GetMouseButtonDown(0))

			{

				startPos = Input.mousePosition;

				HasMoveData = false;

			}

			if (Input.GetMouseButtonUp(0))

			{

				endPos = Input.mousePosition;

				signX = Mathf.Sign(endPos.x - startPos.x) > 0;

				signY = Mathf.Sign(endPos.y - startPos.y) > 0;

				HasMoveData = true;

			}

		}

		if (Input.GetKeyDown(KeyCode.Escape))

			jsUIControl.MenuShowHide();

		CameraControl jsCameraControl;

		if (HasMoveData)

		{

			distX = Mathf.Abs(startPos.x - endPos.x);

			distY = Mathf.Abs(startPos.y - endPos.y);

			// Swipes long on both axes move cubes: up-right gives right, down-right back, up-left
			// forward, down-left left; (100,100) to (160,150) spans 60 and 50 pixels and moves
			// right. A swipe long only in x rotates the camera toward that side; anything else
			// does nothing.
			if (distX >= minDist && distY >= minDist)

			if (signX)

			if (signY) StartMovesObjects(Vector3.right); else StartMovesObjects(Vector3.back); else if (signY) StartMovesObjects(Vector3.forward); else StartMovesObjects(Vector3.left); else if (distX >= minDist)

			{

				jsCameraControl = ((CameraControl)(Camera.main.GetComponent(typeof(CameraControl))));

				if (signX) jsCameraControl.RotateCam(Vector3.right); else jsCameraControl.RotateCam(Vector3.left);

			}

			HasMoveData = false;

		}

		int CountFinishCur;

		PlayerControl jsPlayerControl;

		// Once set, LevelFinished skips this block, so saving, unlocking and the win UI run once.
		if (!LevelFinished)

		{

			CountFinishCur = 0;

			int index = 0;

			GameObject[] players = goPlayers;

			for (int count = players.Length; index < count; index++)

			{

				jsPlayerControl = ((PlayerControl)(players[index].GetComponent(typeof(PlayerControl))));

				if (jsPlayerControl.HasFinished)

				CountFinishCur++;

			}

			// With no finish cubes and no finished players this matches on the first frame.
			if (CountFinishCur == CountFinish)

			{

				LevelFinished = true;

				PlayerPrefs.SetInt(Application.loadedLevelName, 2);

				// Reads the name as digit, one character, digit at its end: "Level 2-9" gives
				// level 9 and map 2. Other shapes make Substring or int.Parse throw.
				string curNumAsString = Application.loadedLevelName.Substring(Application.loadedLevelName.Length - 1, 1);

				string curMapNumAsString = Application.loadedLevelName.Substring(Application.loadedLevelName.Length - 3, 1);

				int curNum = int.Parse(curNumAsString);

				int curMapNum = int.Parse(curMapNumAsString);

				curNum++;

				// Levels wrap after 9, so "Level 2-9" leads to "Level 3-1".
				if (curNum == 10)

				{

					curNum = 1;

					curMapNum++;

				}

				string nameNextLevel = (("Level " + curMapNum) + "-") + curNum;

				// The next level goes to 1 only if absent or 0; a higher stored value, such as 2
				// for finished, stays.
				if (!PlayerPrefs.HasKey(nameNextLevel))

				PlayerPrefs.SetInt(nameNextLevel, 1); else if (PlayerPrefs.GetInt(nameNextLevel) == 0)

				PlayerPrefs.SetInt(nameNextLevel, 1);

				jsUIControl.LevelIsComplete(nameNextLevel);

				AudioControl jsAudioControl;

				jsAudioControl = ((AudioControl)(Camera.main.GetComponent(typeof(AudioControl))));

				jsAudioControl.PlayWin();

				GameObject gODialogBox;

				gODialogBox = GameObject.Find("UIDialogBox");

				UIDialogBoxControl jsUIdialogBoxControl;

				jsUIdialogBoxControl = ((UIDialogBoxControl)(gODialogBox.GetComponent(typeof(UIDialogBoxControl))));

				jsUIdialogBoxControl.ShowDialogBox(true);

			}

		}

	}

}
