/*
 * Checks the main menu's texts and music, how its buttons move between scenes, and the Options
 * screen. On Options it covers music and effects mute, the controls swap, the About dialog and the
 * switch between English and Spanish, and that these settings survive a restart. OptionLabels
 * reads the eight Options texts in a fixed order, so two states of the screen can be compared
 * label by label.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Looked up on each use, because a restart builds a new Music object.
	/// </summary>
	static AudioSource Music { get { return Find("Music").GetComponent<AudioSource>(); } }

	static string[] OptionLabels()
	{
		return new[] { "Options_Options_Title_Text", "Options_Game_Mini_Title_Text", "Options_Music_Mute_Button", "Options_Fx_Mute_Button",
			"Options_Language_Button", "Options_Control_Button", "Options_About_Button", "Options_Back_Button" }.Select(TextOf).ToArray();
	}

	[Fact]
	public void StartOpensTheLocalizedMainMenuWithItsMusic()
	{
		Start();
		Assert.Equal("Runner", TextOf("MainMenu_Title_Text"));
		Assert.Equal(new[] { "Play", "Options", "Exit" }, new[] { "MainMenu_Start_Button", "MainMenu_Options_Button", "MainMenu_Exit_Button" }.Select(TextOf));
		Assert.True(AudioManager.instance.isPlayingMusic(eMusic.mainMenu));
		Assert.Equal(1f, Music.volume);
	}

	[Fact]
	public void MainMenuButtonsLeadOnAndExitQuits()
	{
		Start();
		Play("click MainMenu_Start_Button", "wait 1");
		Assert.Equal("Inventory", Host.SceneName);
		Play("click Inventory_Exit_Button", "wait 1", "click MainMenu_Options_Button", "wait 1");
		Assert.Equal("Options", Host.SceneName);
		// Exit does not quit on the click itself, only once the following second has run.
		Play("click Options_Back_Button", "wait 1", "click MainMenu_Exit_Button");
		Assert.False(Host.QuitRequested);
		Play("wait 1");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void OptionsChangeSoundControlsAndLanguageAndKeepThem()
	{
		Start();
		Play("click MainMenu_Options_Button", "wait 1", "click Options_Music_Mute_Button");
		Assert.Equal("Music: off", TextOf("Options_Music_Mute_Button"));
		// The mute flag is 0 once the music is turned off, and it is also stored in PlayerPrefs as
		// the string "0". The music keeps playing at volume 0 instead of stopping.
		Assert.Equal(0, Save.gameMusicMute);
		Assert.Equal("0", PlayerPrefs.GetString("gameMusicMute"));
		Assert.True(Music.isPlaying);
		Assert.Equal(0f, Music.volume);

		Play("click Options_Fx_Mute_Button");
		Assert.Equal("Effects: off", TextOf("Options_Fx_Mute_Button"));
		// The last accept sound is the one the Fx button's own click played, and it is already
		// silent.
		Assert.Equal(0f, Host.SceneObjects().Last(go => go.name == "SFX: sfx_Accept").GetComponent<AudioSource>().volume);

		Play("click Options_Control_Button");
		Assert.Equal("Controls: fire left, jump right", TextOf("Options_Control_Button"));
		Assert.Equal(1, Save.gameControls);

		Play("click Options_About_Button");
		Assert.Equal(MultiLanguage._instance.getLiteral("options.aboutDetails"), TextOf("ModalPanel_Question"));
		Assert.Equal("Accept", TextOf("ModalPanel_Button1"));
		Assert.Null(Find("ModalPanel_Button2"));
		Play("click ModalPanel_Button1");
		Assert.Null(Find("ModalPanel_Window"));

		Play("click Options_Language_Button");
		// One click switches every Options label to Spanish, with the mute and controls states
		// carried over.
		Assert.Equal(new[] { "Opciones", "Runner", "Música: no", "Efectos: no", "Idioma: español",
			"Controles: disparo izquierda, salto derecha", "Acerca de", "Volver" }, OptionLabels());

		Play("click Options_Back_Button", "wait 1");
		Assert.Equal("MainMenu", Host.SceneName);
		Assert.Equal("Jugar", TextOf("MainMenu_Start_Button"));

		// After a restart the Spanish language and the muted music come back from the saved
		// settings.
		Restart();
		Assert.Equal("Jugar", TextOf("MainMenu_Start_Button"));
		Assert.Equal(0, Save.gameMusicMute);
		Assert.Equal(0f, Music.volume);
		Play("click MainMenu_Options_Button", "wait 1");
		Assert.Equal("Música: no", TextOf("Options_Music_Mute_Button"));
		Assert.Equal("Efectos: no", TextOf("Options_Fx_Mute_Button"));
	}

	[Fact]
	public void OptionTogglesFlipBackAndALanguageRoundTripRestoresEveryLabel()
	{
		Start("Options");
		string[] english = OptionLabels();
		Play("click Options_Music_Mute_Button", "click Options_Music_Mute_Button", "click Options_Fx_Mute_Button", "click Options_Fx_Mute_Button",
			"click Options_Control_Button", "click Options_Control_Button");
		Assert.Equal(english, OptionLabels());
		Assert.Equal(1f, Music.volume);
		// Flipping each toggle twice restores its labels and the flags 1, 1 and 0.
		Assert.Equal((1, 1, 0), (Save.gameMusicMute, Save.gameFxMute, Save.gameControls));

		Play("click Options_Language_Button");
		// Each Spanish label is paired with its English one and must differ from it. The title
		// "Runner" is the same in both languages, so it is compared with "" instead and passes.
		Assert.All(OptionLabels().Zip(english), pair => Assert.NotEqual(pair.Second, pair.First == "Runner" ? "" : pair.First));
		Play("click Options_Language_Button");
		Assert.Equal(english, OptionLabels());
		Assert.Equal("en", PlayerPrefs.GetString("gameLanguage"));
	}
}
