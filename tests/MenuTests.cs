/*
 * Checks the game's front end through the shared base class: the splash screen, the main menu's
 * readouts and buttons, garage upgrades, the credits screen, and the effect and music volume
 * controls. Each test seeds PlayerPrefs and loads a level or reaches the menu with Menu. It then
 * drives the screen with clicks, messages or direct calls, and reads back prefs, the drawn GUI
 * texts and the clips that AudioSource recorded as played.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : UnityTest {

	[Fact]
	public void SplashKeepsTheShadowDistanceAndOpensTheMainMenu () {
		QualitySettings.shadowDistance = 70;
		Game.Load ("Splash");
		Assert.Equal (70, PlayerPrefs.GetInt ("Quality Settings"));
		Assert.Equal ("MainMenu", Game.level);
	}

	[Fact]
	public void MainMenuShowsCoinsWinsTheSelectedCarAndTrackWithThreeLapsByDefault () {
		PlayerPrefs.SetInt ("Toatal Coins", 2500);
		PlayerPrefs.SetInt ("Race Wins", 7);
		// CarNumber 4 and SelectedTrack 1 are expected to show as carTexture5 and trackTexture2,
		// so the texture names run one past the stored index.
		PlayerPrefs.SetInt ("CarNumber", 4);
		PlayerPrefs.SetInt ("SelectedTrack", 1);
		Menu ();
		// No lap count was seeded, so the menu is expected to write the default of 3.
		Assert.Equal (3, PlayerPrefs.GetInt ("NumberofLap"));
		Assert.Subset (Shown ().ToHashSet (), new[] { "2500", "7", "[carTexture5]", "[trackTexture2]", "Desert", "3", "4", "3.5 Km" }.ToHashSet ());
		Assert.Equal (3, GUI.drawn.Count (d => d.text == "[texture]" && d.rect.width == 220));
	}

	[Theory]
	[InlineData ("[texture2]", "Car Garage")]
	[InlineData ("[texture3]", "Tracks")]
	[InlineData ("[texture4]", "Settings")]
	[InlineData ("[texture5]", "Credits")]
	public void MenuButtonsOpenTheirScreensWithTheClickSound (string button, string level) {
		Menu ();
		Game.Click (button);
		Assert.Equal (level, Game.level);
		Assert.Equal ("buttonMenu_Sound", AudioSource.played.Last ().clip.name);
	}

	[Theory]
	[InlineData (0, "CarScene")]
	[InlineData (1, "desrt")]
	[InlineData (2, "Map3")]
	public void RaceOpensTheSelectedTrackThroughTheLoadingScreen (int track, string level) {
		PlayerPrefs.SetInt ("SelectedTrack", track);
		Menu ();
		Game.Click ("[raceBtnTexture]");
		Assert.Equal (level, Game.level);
		Assert.Equal (level, Loading.levelName);
		Assert.Contains (AudioSource.played, p => p.clip.name == "buttonRace_Sound");
	}

	[Fact]
	public void UpgradesCost1000CoinsFor142UpTo426AndNothingWithoutTheCoins () {
		PlayerPrefs.SetInt ("Toatal Coins", 5000);
		PlayerPrefs.SetInt ("CarNumber", 1);
		MenuScript menu = Game.Add<MenuScript> (new GameObject ("Car Garage"));
		// 5000 coins pay for three 1000-coin speed steps, from 142 to 284 to 426, leaving 2000;
		// the fourth call only reports Fully Upgraded and charges nothing.
		for (int i = 0; i < 4; i++)
			menu.UpdateCarSpeed ();
		Assert.Equal (426, PlayerPrefs.GetInt ("Car2 Speed"));
		Assert.Equal (2000, PlayerPrefs.GetInt ("Toatal Coins"));
		Assert.Contains ("Fully Upgraded", output.ToString ());
		// The remaining 2000 coins buy two 142 acceleration steps, reaching 284. The third
		// acceleration call and the brakes call find no coins, so Brakes stays unset and reads 0.
		for (int i = 0; i < 3; i++)
			menu.UpdateCarAcceleration ();
		menu.UpdateCarBrakes ();
		Assert.Equal (284, PlayerPrefs.GetInt ("Car2 Acceleration"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Car2 Brakes"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Toatal Coins"));
	}

	[Fact]
	public void CreditsScrollShowMoreApplicationsAndGoBack () {
		Menu ();
		Game.Click ("[texture5]");
		Game.Frame ();
		Game.Click (new Vector2 (500, 300), EventType.MouseDrag);
		Assert.Equal (300, Find<Credits> ().scrollPosition.y);
		Game.Click ("More Applications");
		Assert.Contains ("Chartboost: more apps asked at Default", output.ToString ());
		Game.Click (new Vector2 (970, 725));
		Assert.Equal ("MainMenu", Game.level);
	}

	[Fact]
	public void ButtonSoundsPlayAndTheEffectsVolumeIsKeptWithinItsEnds () {
		Menu ();
		FXSound fx = Find<FXSound> ();
		string[] buttons = { "Race", "Menu", "Select", "SetCar", "Settings" };
		foreach (string button in buttons)
			fx.SendMessage ("buttonPressed_" + button);
		Assert.Equal (buttons.Select (b => "button" + b + "_Sound"), AudioSource.played.TakeLast (5).Select (p => p.clip.name));
		// Effects volume moves in steps of 0.1 from 1: one step down gives 0.9, two steps up stop
		// at 1, and twelve steps down stop at 0 rather than going negative.
		fx.VolumeDown_FX ();
		Assert.Equal (0.9f, PlayerPrefs.GetFloat ("fxSoundVolume"), 3);
		fx.VolumeUp_FX ();
		fx.VolumeUp_FX ();
		Assert.Equal (1, PlayerPrefs.GetFloat ("fxSoundVolume"), 3);
		for (int i = 0; i < 12; i++)
			fx.VolumeDown_FX ();
		Assert.Equal (0, PlayerPrefs.GetFloat ("fxSoundVolume"), 3);
		Game.Load ("Credits");
		Assert.Same (fx, Find<FXSound> ());
	}

	[Fact]
	public void MusicVolumeIsKeptWithinItsEnds () {
		Game.Load ("Splash");
		Music music = Find<Music> ();
		// Music starts at 0.25, which is also its top, so a step up there writes no pref.
		Assert.Contains (AudioSource.played, p => p.clip.name == "backGround_Music" && p.volume == 0.25f);
		music.VolumeUp_Music ();
		Assert.False (PlayerPrefs.HasKey ("backGroundVolume"));
		// Steps are 0.025, so 0.25 becomes 0.225; ten more steps would pass zero, and the volume
		// stops at 0.
		music.VolumeDown_Music ();
		Assert.Equal (0.225f, PlayerPrefs.GetFloat ("backGroundVolume"), 3);
		for (int i = 0; i < 10; i++)
			music.VolumeDown_Music ();
		Assert.Equal (0, PlayerPrefs.GetFloat ("backGroundVolume"), 3);
	}

	[Fact]
	public void MusicPlaysTheRaceAndMenuSongsTheEngineAndTheSkid () {
		Game.Load ("Splash");
		Music music = Find<Music> ();
		music.gamePlaySound ();
		Assert.Equal ("backGround_gamePlay", AudioSource.played.Last ().clip.name);
		music.menuSound ();
		Assert.Equal ("backGround_Music", AudioSource.played.Last ().clip.name);
		AudioSource engine = music.gameObject.GetComponentsInChildren (typeof(AudioSource)).Cast<AudioSource> ().Last (s => s.clip == music.car_Sound);
		Music.car_SoundPitch = 1.5f;
		music.adjustPitch ();
		music.adjustVolume ();
		Assert.Equal ((1.5f, 0f), (engine.pitch, engine.volume));
		PlayerPrefs.SetFloat ("fxSoundVolume", 0.02f);
		// adjustCarFX copies the effects volume, 0.02, onto the engine source; the skid source,
		// last among the children, plays at pitch 0.65.
		music.adjustCarFX ();
		music.playSkiddingSound ();
		Assert.Equal ((0.02f, "skidSoundClip"), (engine.volume, AudioSource.played.Last ().clip.name));
		Assert.Equal (0.65f, music.gameObject.GetComponentsInChildren (typeof(AudioSource)).Cast<AudioSource> ().Last ().pitch);
	}
}
