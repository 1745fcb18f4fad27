/*
 * Exercises the main menu end to end. Each test begins with Game.Install, drives input through
 * Game.Run as click or key commands, and then checks three things: stored PlayerPrefs values,
 * which named objects Game.Shown reports, and menu fields fetched with Game.Get. The later-launch
 * test changes stored values and then calls Program.Launch, so those values take effect when the
 * game is launched again. The Sound and Music flags store 0 for on and 1 for off: the settings
 * test pairs 1 with disabled sources and off icons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstLaunchStoresSoundAndMusicOnAndShowsTheMainMenu ()
	{
		Game.Install ();

		Assert.Equal (0, PlayerPrefs.GetInt ("Sound"));
		Assert.True (PlayerPrefs.HasKey ("Music"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Music"));
		Assert.True (Game.Shown ("Mainmenu"));
		Assert.False (Game.Shown ("LevelSelection"));
		Assert.False (Game.Shown ("GarageCanvas"));
		// With nothing opened yet, every lock board is still active.
		Assert.All (Game.Get<MenuManager> ().LockLevels, board => Assert.True (board.activeSelf));
	}

	[Fact]
	public void LaterLaunchKeepsSoundMusicAndOpenedLevels ()
	{
		Game.Install ();
		PlayerPrefs.SetInt ("Sound", 1);
		PlayerPrefs.SetInt ("Music", 1);
		PlayerPrefs.SetInt ("LockLevel", 3);
		Program.Launch ();

		MenuManager menu = Game.Get<MenuManager> ();
		Assert.False (menu.musicSource.enabled);
		Assert.False (menu.buttonsource.enabled);
		Assert.True (Game.Shown ("musicOff") && Game.Shown ("soundOff"));
		Assert.False (Game.Shown ("musicOn") || Game.Shown ("soundOn"));
		// A LockLevel of 3 hides the first three of the eleven lock boards and leaves the other
		// eight active.
		Assert.Equal (new[] { false, false, false, true, true, true, true, true, true, true, true }, menu.LockLevels.Select (board => board.activeSelf));
	}

	[Fact]
	public void SettingsSwitchStoredValuesSourcesAndIcons ()
	{
		Game.Install ();
		MenuManager menu = Game.Get<MenuManager> ();

		// One click on each switch flips its flag from 0 to 1, and that disables its audio source.
		Game.Run ("click MenuManager.Option", "click MenuManager.switchMusicStatus", "click MenuManager.switchSoundStatus");
		Assert.True (Game.Shown ("settingPanel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Music"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
		Assert.False (menu.musicSource.enabled || menu.buttonsource.enabled);
		Assert.True (Game.Shown ("musicOff") && Game.Shown ("soundOff"));

		// A second click on each switch restores 0, re-enables both sources and swaps the icons
		// back. BackSetting then closes the panel and shows the main menu again.
		Game.Run ("click MenuManager.switchMusicStatus", "click MenuManager.switchSoundStatus", "click MenuManager.BackSetting");
		Assert.Equal (0, PlayerPrefs.GetInt ("Music"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound"));
		Assert.True (menu.musicSource.enabled && menu.buttonsource.enabled);
		Assert.True (Game.Shown ("musicOn") && Game.Shown ("soundOn"));
		Assert.False (Game.Shown ("musicOff") || Game.Shown ("soundOff"));
		Assert.False (Game.Shown ("settingPanel"));
		Assert.True (Game.Shown ("Mainmenu"));
	}

	[Fact]
	public void EscapeAsksBeforeQuitting ()
	{
		Game.Install ();

		Game.Run ("key Escape");
		Assert.True (Game.Shown ("QuitDialodge"));
		Assert.False (Game.Shown ("Mainmenu"));

		// No closes the dialog without quitting, and quit is set only after another Escape and
		// Yes.
		Game.Run ("click MenuManager.No");
		Assert.True (Game.Shown ("Mainmenu"));
		Assert.False (SceneManager.quit);

		Game.Run ("key Escape", "click MenuManager.Yes");
		Assert.True (SceneManager.quit);
	}

	[Fact]
	public void RatingFromTheMenuOpensTheStore ()
	{
		Game.Install ();

		string printed = Game.Run ("click MenuManager.Rateus");

		Assert.True (PlayerPrefs.HasKey ("isttime"));
		Assert.Contains ("[open] https://play.google.com/store/apps/details?id=", printed);
	}

	[Fact]
	public void ChoosingALevelShowsItsStarTimesAndCash ()
	{
		Game.Install ();
		PlayerPrefs.SetInt ("Cash", 7);
		MenuManager menu = Game.Get<MenuManager> ();

		Game.Run ("click MenuManager.Level_Panel");
		Assert.True (Game.Shown ("LevelSelection"));

		// TotalStarstxt shows the Cash value of 7 set above, and the chosen level is stored under
		// LevelLoad.
		Game.Run ("click MenuManager.PlayLevel 3");
		Assert.True (Game.Shown ("discriptionPanel"));
		Assert.Equal ("80", menu.TwoStartxt.text);
		Assert.Equal ("40", menu.ThreeStartxt.text);
		Assert.Equal ("7", menu.TotalStarstxt.text);
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelLoad"));

		// Leaving the description returns to the main menu, not to the level list.
		Game.Run ("click MenuManager.BackDiscription");
		Assert.False (Game.Shown ("discriptionPanel"));
		Assert.True (Game.Shown ("Mainmenu"));

		Game.Run ("click MenuManager.Level_Panel", "click MenuManager.BackLevel");
		Assert.False (Game.Shown ("LevelSelection"));
		Assert.True (Game.Shown ("Mainmenu"));
	}

	[Fact]
	public void GoLoadsTheLevelAndGarageReloadsTheMenu ()
	{
		Game.Install ();
		MenuManager first = Game.Get<MenuManager> ();

		Game.Run ("click MenuManager.Garage");
		Assert.Equal (1, Application.loadedLevel);
		// Game.Get returns a different MenuManager after the load, so the menu was rebuilt.
		Assert.NotSame (first, Game.Get<MenuManager> ());

		// Level 1 is picked before Go, which moves to scene index 2, whose GameController holds a
		// car.
		Game.Run ("click MenuManager.PlayLevel 1", "click MenuManager.Go");
		Assert.Equal (2, Application.loadedLevel);
		Assert.NotNull (Game.Get<GameController> ().car);
	}
}
