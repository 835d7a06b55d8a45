using UnityEngine;
using System.Collections;

[System.Serializable]
public class BTN_NextLevelControl : MonoBehaviour {

	public bool NextLevelOpened = false;				//если уровень был пройден, то цвет кнопки меняется на желтый
	public string NextLevelName;						//название сцены, на которую переходит игрок при нажатии
	public Texture PressedTexture;						//текстуры для кнопки при нажатии, когда уровень пройден и когда недоступен
	public Texture PassedTexture;
	public Texture RestrictedTexture;
	//если уровень закрыт, текстура будет той же, что и при нажатии (PressedTexture)
	private Texture OriginalTexture;
	private bool PressedHere;

	public virtual void Start () {
	
	}
	
	public virtual void Update () {
		//сенсор нажатия кнопки
		if (Input.GetMouseButtonDown(0)) {
			// Only a press that starts on this button saves the current texture and shows the
			// pressed image.
			PressedHere = guiTexture.HitTest(Input.mousePosition);
			if (PressedHere) {
				OriginalTexture = guiTexture.texture; 	//сохраняем текстуру
				guiTexture.texture = PressedTexture;	//меняем на текстуру в момент нажатия
			}
		}
		//проверка, что кнопка "отжимается", только если игрок кликнул на неё, а не в другом месте экрана
		if (Input.GetMouseButtonUp(0) && PressedHere && guiTexture.HitTest(Input.mousePosition))
		{
			guiTexture.texture = OriginalTexture;				//текстура принимает исходное значение на случай, если уровень недоступен
			guiTexture.texture = PressedTexture;
			if (NextLevelOpened == true) {						//если уровень был пройден, 
				// The main camera must carry an AudioControl component for the click to play.
				AudioControl script = (AudioControl) Camera.main.GetComponent(typeof(AudioControl));
				script.PlayClick();
				StartCoroutine(FadeOutCoroutine (NextLevelName)); //запускаем постепенный переход между уровнями
			}
		// Whatever happened above, the button returns to the texture saved at press time: the
		// passed image if the level was opened, otherwise the previous one.
		guiTexture.texture = OriginalTexture; 					//перезагружаем текстуру на случай, если уровень недоступен
		}
	}
	
	//функция открытия уровня
	public virtual void OpenNextLevel (string sNextLevelName) {
		NextLevelName = sNextLevelName;
		NextLevelOpened = true;
		// Once opened, the button keeps the passed image as its resting texture.
		guiTexture.texture = PassedTexture;
	}
	
	//корутина постепенного перехода между уровнями
	public virtual IEnumerator FadeOutCoroutine (string sLevelName) {	//на входе имя уровня
		// WaitForSeconds runs on scaled time, so timeScale is reset to 1 first; at 0 (paused) the
		// wait would never end and the level would not load.
		Time.timeScale = 1f;
		Camera.main.SendMessage("fadeOut");				//включаем эффект исчезновения
		yield return new WaitForSeconds(0.7f);	//ждем 0,7 секунды
		Debug.Log(sLevelName);
		Application.LoadLevel(sLevelName);				//запускаем уровень с переданным именем
	}
}
