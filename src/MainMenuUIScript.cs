/*
 * Runs the main menu screen. On start it plays menu music and sets the title and button labels to
 * localized text, looked up by key and placed on scene objects found by name. Each button handler
 * plays a click or cancel sound, then uses a coroutine to wait a fraction of a second before
 * loading a scene or quitting, so the sound is heard first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuUIScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AudioManager.instance.PlayMusic (eMusic.mainMenu);
		GameObject.Find ("MainMenu_Title_Text").GetComponent<Text> ().text = MultiLanguage._instance.getLiteral ("common.gametitle");
		GameObject.Find ("MainMenu_Start_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("mainmenu.play");
		GameObject.Find ("MainMenu_Options_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("mainmenu.options");
		GameObject.Find ("MainMenu_Exit_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("common.exit");
	}

	public void PlayButtonClick ()
	{
		AudioManager.instance.PlaySfx (eSfx.uiClick);
		StartCoroutine (WaitAndLoad (0.5f, "Inventory"));
	}

	public void OptionsButtonClick ()
	{
		AudioManager.instance.PlaySfx (eSfx.uiClick);
		StartCoroutine (WaitAndLoad (0.5f, "Options"));
	}

	public void ExitButtonClick ()
	{
		AudioManager.instance.PlaySfx (eSfx.uiCancel);
		StartCoroutine (WaitAndQuit (.3f));
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so the delay stretches if the time scale is below 1.
	/// </summary>
	IEnumerator WaitAndLoad (float seconds, string scene)
	{
		yield return new WaitForSeconds (seconds);
		Application.LoadLevel (scene);
	}

	IEnumerator WaitAndQuit (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		Application.Quit ();
	}
}
