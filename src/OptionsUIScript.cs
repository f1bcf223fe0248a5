/*
 * Runs the options screen. The music mute, effects mute, control scheme and language buttons each
 * toggle a setting, write it to PlayerPrefs and GameControl at once, and relabel the button with a
 * localized key built from the new value. About opens a modal with one accept button. Back saves
 * GameControl and loads the main menu after a short delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OptionsUIScript : MonoBehaviour
{

	/// <summary>
	/// Local copies of the 0/1 mute flags, used to build label keys such as "options.musicMute.1".
	/// The language handler reuses them when it relabels.
	/// </summary>
	private int musicMute;
	private int fxMute;

	private ModalPanel modalPanel;


	void Awake ()
	{
		// Fetched in Awake so it is ready before any button can be clicked.
		modalPanel = ModalPanel.Instance ();
	}

	// Use this for initialization
	void Start ()
	{
		AudioManager.instance.PlayMusic (eMusic.mainMenu);

		musicMute = GameControl._instance.gameMusicMute;
		fxMute = GameControl._instance.gameFxMute;

		GameObject.Find ("Options_Options_Title_Text").GetComponent<Text> ().text = MultiLanguage._instance.getLiteral ("options.title");
		GameObject.Find ("Options_Game_Mini_Title_Text").GetComponent<Text> ().text = MultiLanguage._instance.getLiteral ("common.gametitle");

		GameObject.Find ("Options_Music_Mute_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.musicMute." + musicMute);
		GameObject.Find ("Options_Fx_Mute_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.fxMute." + fxMute);
		GameObject.Find ("Options_Control_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.controls." + GameControl._instance.gameControls);
		GameObject.Find ("Options_Language_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.language");
		GameObject.Find ("Options_About_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.about");
		GameObject.Find ("Options_Back_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("common.back");
	}

	public void MusicMuteButtonClick ()
	{
		// Toggles from the GameControl value rather than the local copy, so the two stay in step;
		// any nonzero value becomes 0.
		musicMute = (GameControl._instance.gameMusicMute == 0) ? 1 : 0;
		PlayerPrefs.SetInt ("gameMusicMute", musicMute);
		GameControl._instance.gameMusicMute = musicMute;
		GameObject.Find ("Options_Music_Mute_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.musicMute." + musicMute);
		AudioManager.instance.PlaySfx (eSfx.uiClick);
		// Every sound is stopped and the menu music started again after the new flag is stored.
		AudioManager.instance.StopAll ();
		AudioManager.instance.PlayMusic (eMusic.mainMenu);
	}

	public void FxMuteButtonClick ()
	{
		fxMute = (GameControl._instance.gameFxMute == 0) ? 1 : 0;
		PlayerPrefs.SetInt ("gameFxMute", fxMute);
		GameControl._instance.gameFxMute = fxMute;
		GameObject.Find ("Options_Fx_Mute_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.fxMute." + fxMute);
		AudioManager.instance.PlaySfx (eSfx.uiClick);
	}

	public void LanguageButtonClick ()
	{
		AudioManager.instance.PlaySfx (eSfx.uiClick);
		// Only two languages cycle: anything other than "en" becomes "en".
		GameControl._instance.gameLanguage = (GameControl._instance.gameLanguage == "en") ? "es" : "en";
		MultiLanguage._instance.setLanguage(GameControl._instance.gameLanguage);
		PlayerPrefs.SetString ("gameLanguage", MultiLanguage._instance.getLanguage ());
		// Reads back the language MultiLanguage reports, so GameControl and PlayerPrefs store the
		// same value.
		GameControl._instance.gameLanguage = MultiLanguage._instance.getLanguage ();

		// Every label is reloaded, because each one depends on the language.
		GameObject.Find ("Options_Options_Title_Text").GetComponent<Text> ().text = MultiLanguage._instance.getLiteral ("options.title");
		GameObject.Find ("Options_Game_Mini_Title_Text").GetComponent<Text> ().text = MultiLanguage._instance.getLiteral ("common.gametitle");

		GameObject.Find ("Options_Music_Mute_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.musicMute." + musicMute);
		GameObject.Find ("Options_Fx_Mute_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.fxMute." + fxMute);
		GameObject.Find ("Options_Control_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.controls." + GameControl._instance.gameControls);
		GameObject.Find ("Options_Language_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.language");
		GameObject.Find ("Options_About_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.about");
		GameObject.Find ("Options_Back_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("common.back");
	}

	public void AboutButtonClick ()
	{
		AudioManager.instance.PlaySfx (eSfx.uiPopUp);
		// Only the message and button1Details are set; the icon and the other two button details
		// stay null.
		ModalPanelDetails aboutDetails = new ModalPanelDetails ();
		aboutDetails.question = MultiLanguage._instance.getLiteral("options.aboutDetails");
		aboutDetails.button1Details = new EventButtonDetails ();
		aboutDetails.button1Details.buttonTitle = MultiLanguage._instance.getLiteral("common.accept");
		aboutDetails.button1Details.action = () => {
			AudioManager.instance.PlaySfx (eSfx.uiClick);
		};
		modalPanel.NewChoice (aboutDetails);
	}

	public void ControlButtonClick ()
	{
		AudioManager.instance.PlaySfx (eSfx.uiClick);
		// The control scheme flips between 0 and 1, which also selects the label key
		// "options.controls.0" or "options.controls.1".
		int control = (GameControl._instance.gameControls == 0) ? 1 : 0;
		PlayerPrefs.SetInt ("gameControls", control);
		GameControl._instance.gameControls = control;
		GameObject.Find ("Options_Control_Button").GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral ("options.controls." + control);
	}

	public void BackButtonClick ()
	{
		AudioManager.instance.PlaySfx (eSfx.uiCancel);
		// Saves before the scene changes. The toggles above wrote PlayerPrefs directly, but
		// GameControl as a whole is saved only here.
		GameControl._instance.Save();
		StartCoroutine (WaitAndLoad (.3f, "MainMenu"));
	}

	IEnumerator WaitAndLoad (float seconds, string scene)
	{
		yield return new WaitForSeconds (seconds);
		Application.LoadLevel (scene);
	}
}
