/*
 * Plays levels from a fresh install through the menu, the garage and the level's own buttons. The
 * tests check the intro, the control choice, the clock, pause and sound, the coins and stars a
 * clear pays, the unlocking of levels, the rating prompt, a crash, and the ways out of the level.
 * Play and ClearAt chain the commands that most tests share. Play ends inside the level scene, and
 * ClearAt times the park command so that the clear lands on a chosen second.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Buys the free vehicle, confirms it and starts level n from the menu.
	/// </summary>
	static void Play (int level)
	{
		Game.Install ();
		// Vehicle 0 is free, so buying it costs nothing, and option 1 confirms it and moves on to
		// level selection.
		Game.Run ("click MenuManager.Play", "click GarageScript.buyVehicle", "click GarageScript.carSelectionOptions 1");
		// Go requests the level scene, which loads at the end of Go's own frame.
		Game.Run ("click MenuManager.PlayLevel " + level, "click MenuManager.Go");
	}

	/// <summary>
	/// Parks so that the level clears at that many seconds, and waits for the stars.
	/// </summary>
	static string ClearAt (int seconds)
	{
		// Parking 2 s before the given second makes the level report that second: ClearAt(30)
		// waits 28 s, parks, and the cleared dialog shows 00:30. The 4 s that follow leave time
		// for the stars to appear.
		return Game.Run ("wait " + (seconds - 2), "park", "wait 4");
	}

	/// <summary>
	/// Restarts the level and clears it again within the three-star time.
	/// </summary>
	static void ReplayAndClear ()
	{
		// restart reloads the level scene, so ClearAt times the second clear from the new load.
		Game.Run ("click GameController.restart");
		ClearAt (30);
	}

	static int StarsShown ()
	{
		// The stars awarded are the ones set active under the cleared dialog.
		return Game.Get<GameController> ().stars.Count (star => star.activeSelf);
	}

	[Fact]
	public void TheChosenVehicleStartsAtTheSpawnPointAndTheIntroEnds ()
	{
		Game.Install ();
		// 5 cash buys the Pickup Truck, so the level spawns a copy of that vehicle's prefab.
		PlayerPrefs.SetInt ("Cash", 5);
		Game.Run ("click MenuManager.Play", "click GarageScript.carSelectionOptions 3", "click GarageScript.buyVehicle", "click GarageScript.Ok");
		Game.Run ("click MenuManager.PlayLevel 1", "click MenuManager.Go");
		GameController game = Game.Get<GameController> ();

		Assert.Equal ("Pickup Truck(Clone)", game.car.name);
		// Vector3 is a struct, so Assert.Equal compares its coordinates.
		Assert.Equal (game.IntsPoint.transform.position, game.car.transform.position);
		Assert.False (Game.Shown ("Game_overDialodge") || Game.Shown ("PausePanel") || Game.Shown ("Level_ClearedDialodge") || Game.Shown ("Rateus_Panel"));
		Assert.True (Game.Shown ("CutScenePanel"));

		// The objective is still up at 11.5 s and gone by 12 s, when the intro panel gives way to
		// the choice of controls.
		Game.Run ("wait 11.5");
		Assert.True (Game.Shown ("Objective"));
		Game.Run ("wait 0.5");
		Assert.False (Game.Shown ("Objective"));
		Assert.False (Game.Shown ("CutScenePanel"));
		Assert.True (Game.Shown ("controlDialogue"));
	}

	[Fact]
	public void MusicAndSoundSwitchedOffStayOffInTheLevelAndAfterResume ()
	{
		Game.Install ();
		// Switching both off in the menu must carry into the level: the listener volume stays 0
		// and both sources stay disabled.
		Game.Run ("click MenuManager.switchMusicStatus", "click MenuManager.switchSoundStatus");
		Game.Run ("click MenuManager.PlayLevel 1", "click MenuManager.Go");
		GameController game = Game.Get<GameController> ();

		Assert.Equal (0, AudioListener.volume);
		Assert.False (game.bgMusic.enabled || game.buttonsource.enabled);

		// Resume restores the time scale to 1 but must not bring the sound back.
		Game.Run ("click GameController.Pause", "click GameController.Resume");
		Assert.Equal (0, AudioListener.volume);
		Assert.False (game.bgMusic.enabled);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void SelectedControlsSetTheSteeringMode ()
	{
		Play (1);
		// After skipping the intro, option 1 picks the steering wheel, 2 the accelerometer and 0
		// neither. Choosing shows the play panel and both controls.
		Game.Run ("click GameController.Skip", "click GameController.selectControls 1");
		Assert.True (RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.False (RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.True (Game.Shown ("Game_Play") && Game.Shown ("SteeringControls") && Game.Shown ("Pedals"));
		Assert.False (Game.Shown ("controlDialogue"));

		Game.Run ("click GameController.selectControls 2");
		Assert.False (RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.True (RCC_Settings.Instance.useAccelerometerForSteering);

		Game.Run ("click GameController.selectControls 0");
		Assert.False (RCC_Settings.Instance.useSteeringWheelForSteering || RCC_Settings.Instance.useAccelerometerForSteering);
	}

	[Fact]
	public void TheClockShowsWholeSecondsAsMinutesAndSeconds ()
	{
		Play (1);
		// 65 s is 1 minute 5 seconds, so the clock shows 01:05.
		Game.Run ("wait 65");

		Assert.Equal ("01:05", Game.Get<GameController> ().gameTime.text);
	}

	[Fact]
	public void PauseStallsTheClockAndResumeStartsIt ()
	{
		Play (1);
		GameController game = Game.Get<GameController> ();
		Game.Run ("wait 3", "click GameController.Pause");
		string paused = game.gameTime.text;

		Assert.True (Game.Shown ("PausePanel"));
		Assert.False (Game.Shown ("Game_Play"));
		Assert.Equal (0, AudioListener.volume);
		// wait counts unscaled frames, so these 5 s pass even while the level's time is stopped,
		// and the clock text must not move.
		Game.Run ("wait 5");
		Assert.Equal (paused, game.gameTime.text);

		Game.Run ("click GameController.Resume", "wait 2");
		Assert.False (Game.Shown ("PausePanel"));
		// Resume brings the listener volume back to 1, and the clock moves again within the next 2
		// s.
		Assert.Equal (1, AudioListener.volume);
		Assert.NotEqual (paused, game.gameTime.text);
	}

	[Fact]
	public void AClearWithinTheThreeStarTimePaysThreeCoinsAndOpensTheNextLevel ()
	{
		Play (1);
		// Level 1's three-star time is 30 s. A clear at 30 s pays 3 coins into Cash, shows 3 stars
		// and stores 1 under LockLevel, and a first clear does not ask for a rating.
		ClearAt (30);

		Assert.Equal ("00:30", Game.Get<GameController> ().levelClearTime.text);
		Assert.Equal (3, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (3, StarsShown ());
		Assert.Equal (1, PlayerPrefs.GetInt ("LockLevel"));
		Assert.True (Game.Shown ("Level_ClearedDialodge"));
		Assert.False (Game.Shown ("Rateus_Panel"));
	}

	/// <summary>
	/// 45 s is past the three-star 30 s but within the two-star 60 s, which gives 2 coins and 2
	/// stars; 90 s is past both, which gives 1.
	/// </summary>
	[Theory]
	[InlineData (45, 2)]
	[InlineData (90, 1)]
	public void SlowerClearsPayFewerCoinsAndStars (int seconds, int coins)
	{
		Play (1);
		ClearAt (seconds);

		Assert.Equal (coins, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (coins, StarsShown ());
	}

	/// <summary>
	/// Clearing level 2 raises LockLevel to 2. Clearing level 1 again, or level 12 afterwards,
	/// leaves it at 2.
	/// </summary>
	[Fact]
	public void OnlyTheFirstClearOfALevelUpToElevenStoresLockLevel ()
	{
		Play (1);
		ClearAt (30);
		Game.Run ("click GameController.next", "click MenuManager.PlayLevel 2", "click MenuManager.Go");
		ClearAt (30);
		Assert.Equal (2, PlayerPrefs.GetInt ("LockLevel"));

		Game.Run ("click GameController.next", "click MenuManager.PlayLevel 1", "click MenuManager.Go");
		ClearAt (30);
		Game.Run ("click GameController.next", "click MenuManager.PlayLevel 12", "click MenuManager.Go");
		ClearAt (30);
		Assert.Equal (2, PlayerPrefs.GetInt ("LockLevel"));
	}

	/// <summary>
	/// Clears are counted across restarts. The 2nd and 4th ask for a rating instead of showing the
	/// cleared dialog; once RateUs has opened the store page and stored isttime, the 5th and 6th no
	/// longer ask.
	/// </summary>
	[Fact]
	public void EverySecondClearAsksForARatingUntilRated ()
	{
		Play (1);
		ClearAt (30);
		ReplayAndClear ();
		Assert.True (Game.Shown ("Rateus_Panel"));
		Assert.False (Game.Shown ("Level_ClearedDialodge"));
		Game.Run ("click GameController.NOtNow");
		Assert.True (Game.Shown ("Level_ClearedDialodge"));
		Assert.False (Game.Shown ("Rateus_Panel"));

		ReplayAndClear ();
		ReplayAndClear ();
		Assert.True (Game.Shown ("Rateus_Panel"));
		string printed = Game.Run ("click GameController.RateUs");
		Assert.Contains ("[open] https://play.google.com/store/apps/details?id=", printed);
		Assert.True (PlayerPrefs.HasKey ("isttime"));
		Assert.True (Game.Shown ("Level_ClearedDialodge"));

		ReplayAndClear ();
		ReplayAndClear ();
		Assert.True (Game.Shown ("Level_ClearedDialodge"));
		Assert.False (Game.Shown ("Rateus_Panel"));
	}

	[Fact]
	public void ACrashEndsTheLevelAndPlaysTheFailureClipOnce ()
	{
		Play (1);
		// Over 12 s of frames after the crash, the failure clip prints only once, and the time
		// scale is left near zero.
		string printed = Game.Run ("crash", "wait 2", "wait 10");

		Assert.True (Game.Shown ("Game_overDialodge"));
		Assert.False (Game.Shown ("Arrows") || Game.Shown ("Game_Play"));
		Assert.True (Time.timeScale < 0.001f);
		Assert.Single (Regex.Matches (printed, @"\[sound\] failed"));
	}

	[Fact]
	public void RestartNextAndMenuPauseLeaveTheLevel ()
	{
		Play (1);
		GameController first = Game.Get<GameController> ();
		// restart loads build index 2 again, so the scene is rebuilt and a new GameController is
		// found.
		Game.Run ("click GameController.restart");
		Assert.Equal (2, Application.loadedLevel);
		Assert.NotSame (first, Game.Get<GameController> ());

		// restartPause also sets the time scale back to 1 after the pause.
		Game.Run ("click GameController.Pause", "click GameController.restartPause");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);

		// next goes to build index 1, the menu, with level selection open instead of the main
		// menu.
		Game.Run ("click GameController.next");
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Game.Shown ("LevelSelection"));
		Assert.False (Game.Shown ("Mainmenu"));

		// MenuPause goes to the same index but opens the main menu, again resetting the time
		// scale.
		Game.Run ("click MenuManager.PlayLevel 1", "click MenuManager.Go", "click GameController.Pause", "click GameController.MenuPause");
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Game.Shown ("Mainmenu"));
		Assert.False (Game.Shown ("LevelSelection"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void LeavingForTheGarageOnceDoesNotKeepTheMenuInTheGarage ()
	{
		Play (1);
		// Garage on the pause menu loads build index 0, the same menu scene, with the garage open
		// and the volume back to 1.
		Game.Run ("click GameController.Pause", "click GameController.Garage");
		Assert.Equal (0, Application.loadedLevel);
		Assert.True (Game.Shown ("GarageCanvas"));
		Assert.Equal (1, AudioListener.volume);

		// Leaving the next level by Menu must open the main menu, so the request for the garage
		// holds for that one load only.
		Game.Run ("click GarageScript.carSelectionOptions 1", "click MenuManager.PlayLevel 1", "click MenuManager.Go", "click GameController.Menu");

		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Game.Shown ("Mainmenu"));
		Assert.False (Game.Shown ("GarageCanvas"));
	}
}
