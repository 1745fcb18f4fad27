// Does Unity's part for the game in src/: builds each scene of the build in code, as Unity would
// load it (the objects, each script's public fields filled as in the Inspector, the objects that
// start hidden set inactive), runs the frames, and passes on the player's clicks and keys as typed
// commands, one a line on standard input, each followed by one frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main ()
	{
		Launch ();
		string line;
		// The loop stops when Application.Quit has set SceneManager.quit or when standard input
		// ends. Quit is checked before the next read, so the command that quit still finishes its
		// frame.
		while (!SceneManager.quit && (line = Console.ReadLine ()) != null) {
			Run (line);
		}
	}

	/// <summary>
	/// Registers the build's scenes and loads the first. Index 0, the game's first scene, is not
	/// among the sources, so it opens the menu as index 1 does.
	/// </summary>
	public static void Launch ()
	{
		// Element i builds build index i, so LoadLevel(2) gives the level, and LoadLevel(0) or
		// LoadLevel(1) both give the menu.
		SceneManager.buildScenes = new Action[] { Menu, Menu, Level };
		// LoadScene builds the scene, then wakes and starts its active scripts, all before Main
		// reads the first command.
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Carries out one command, then runs one frame.
	/// </summary>
	public static void Run (string line)
	{
		// RemoveEmptyEntries lets words be separated by any number of spaces; a blank line gives
		// no words at all.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		try {
			// A blank line becomes the empty case name, which falls to the usage text below and
			// still runs its one frame.
			switch (words.Length == 0 ? "" : words [0]) {
			case "click":
				// The second word holds the script type and the method, as in MenuManager.Play. A
				// word with no dot, or a missing word, throws and ends in the catch below.
				string[] handler = words [1].Split ('.');
				// An optional third word is the button's int argument: click
				// GarageScript.carSelectionOptions 3 calls carSelectionOptions(3) on the first
				// GarageScript of the loaded scene.
				EventSystem.Click (handler [0], handler [1], words.Length > 2 ? int.Parse (words [2]) : (int?)null);
				break;
			case "key":
				// The key is held only for the one frame this command runs, because the loop below
				// clears held keys after each frame. An unknown key name throws.
				SceneManager.heldKeys.Add (Enum.Parse<KeyCode> (words [1]));
				break;
			case "wait":
				// Seconds become unscaled frames of 1/32 s, rounded: wait 0.5 runs 16 frames and
				// wait 6.5 runs 208. InvariantCulture keeps the dot as the decimal point whatever
				// the machine's locale. wait 0, any wait under 1/64 s, or a negative wait runs no
				// frame at all.
				frames = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / SceneManager.frameTime);
				break;
			case "park":
				// park and crash only set GameController's static flags. The frame this command
				// runs is the first one that can see them.
				GameController.islevelCleared = true;
				break;
			case "crash":
				GameController.isGameOver = true;
				break;
			case "show":
				Show ();
				break;
			default:
				Console.WriteLine ("commands: click Script.Method [n], key Escape, wait S, park, crash, show");
				break;
			}
		} catch (Exception e) {
			Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
		}
		// Each frame is one SceneManager.Step. Clearing heldKeys after it makes Input.GetKey true
		// for a single frame per key command.
		for (; frames > 0; frames--) {
			SceneManager.Step ();
			SceneManager.heldKeys.Clear ();
		}
	}

	static void Show ()
	{
		// loadedLevel is the build index, so the menu prints as scene 0 or 1 and the level as
		// scene 2.
		Console.WriteLine ("scene " + Application.loadedLevel + ":");
		// Objects under a hidden parent are left out as well, since activeInHierarchy needs the
		// whole parent chain to be active.
		foreach (GameObject shown in SceneManager.objects.Where (o => o.activeInHierarchy)) {
			// GetComponentInChildren searches only the object's own components here, so a label
			// prints on its own object's line and not on its parent's.
			Text text = shown.GetComponentInChildren<Text> ();
			Image bar = shown.GetComponentInChildren<Image> ();
			// A bar's fill prints with two decimals, for example 0.65.
			Console.WriteLine ("  " + shown.name + (text != null ? ": " + text.text : "") + (bar != null ? ": " + bar.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture) : ""));
		}
		Console.WriteLine ("prefs: " + string.Join (", ", PlayerPrefs.All.Select (p => p.Key + "=" + p.Value)));
		Console.WriteLine ("steering wheel: " + RCC_Settings.Instance.useSteeringWheelForSteering + ", accelerometer: " + RCC_Settings.Instance.useAccelerometerForSteering);
	}

	/// <summary>
	/// Only objects put in SceneManager.objects are updated, shown, found by tag and destroyed when
	/// the next scene loads.
	/// </summary>
	static GameObject Add (string name, GameObject parent = null, bool active = true)
	{
		GameObject added = new GameObject (name, parent);
		added.SetActive (active);
		SceneManager.objects.Add (added);
		return added;
	}

	/// <summary>
	/// Names get an index suffix that starts at 0: Add("LockLevel", 11, …) gives LockLevel 0 to
	/// LockLevel 10.
	/// </summary>
	static GameObject[] Add (string name, int count, GameObject parent, bool active)
	{
		return Enumerable.Range (0, count).Select (i => Add (name + " " + i, parent, active)).ToArray ();
	}

	/// <summary>
	/// A label is an object holding only a Text. The Text is returned so that a field can point at
	/// the text itself.
	/// </summary>
	static Text Label (string name, GameObject parent, bool active = true)
	{
		return Add (name, parent, active).AddComponent<Text> ();
	}

	/// <summary>
	/// Build index 0 and 1: the main menu with settings, quit dialog and level selection, and the
	/// garage.
	/// </summary>
	public static void Menu ()
	{
		Add ("Analytics").AddComponent<GoogleAnalytics> ();
		GameObject menuCanvas = Add ("MenuCanvas");
		GameObject mainMenu = Add ("Mainmenu", menuCanvas);
		GameObject settings = Add ("settingPanel", menuCanvas, false);
		GameObject levelSelection = Add ("LevelSelection", menuCanvas, false);
		GameObject description = Add ("discriptionPanel", menuCanvas, false);
		// GarageCanvas has no parent and starts hidden. The GarageScript added to it below neither
		// wakes nor starts until the canvas is shown; the next frame after that wakes and starts
		// it.
		GameObject garageCanvas = Add ("GarageCanvas", null, false);
		GameObject environment = Add ("Environment");
		GameObject garageEnvironment = Add ("GarageEnvo");
		AudioClip bgMusic = new AudioClip ("menu music"), buttonPress = new AudioClip ("button press");
		AudioSource musicSource = Add ("musicSource").AddComponent<AudioSource> ();
		AudioSource buttonsource = Add ("buttonsource").AddComponent<AudioSource> ();
		musicSource.clip = bgMusic;
		musicSource.loop = true;

		// Every field set below is in place before any Awake, because LoadScene wakes scripts only
		// after this whole method returns.
		MenuManager menu = Add ("MenuManager").AddComponent<MenuManager> ();
		menu.Mainmenu = mainMenu;
		menu.settingPanel = settings;
		menu.LevelSelection = levelSelection;
		menu.Loading = Add ("Loading", menuCanvas, false);
		menu.QuitDialodge = Add ("QuitDialodge", menuCanvas, false);
		menu.loadingScreen = Add ("loadingScreen", menuCanvas, false);
		menu.discriptionPanel = description;
		menu.GarageCanvas = garageCanvas;
		menu.MenuCanvas = menuCanvas;
		menu.LockLevels = Add ("LockLevel", 11, levelSelection, true);
		menu.bgMusic = bgMusic;
		menu.ButtonPress = buttonPress;
		menu.musicSource = musicSource;
		menu.buttonsource = buttonsource;
		// Index 0 is the shown on button and index 1 the hidden off button, which is the state of
		// a fresh install.
		menu.soundOnOff = new[] { Add ("soundOn", settings), Add ("soundOff", settings, false) };
		menu.musicOnOff = new[] { Add ("musicOn", settings), Add ("musicOff", settings, false) };
		menu.ThreeStartxt = Label ("ThreeStartxt", description);
		menu.TwoStartxt = Label ("TwoStartxt", description);
		menu.TotalStarstxt = Label ("TotalStarstxt", description);
		// Element i is 30 + 5i seconds, which gives 30, 35, … 85 over 12 levels; the two-star
		// times below are 60 + 10i, from 60 to 170. LevelTests clears level 1 at 30 s for three
		// stars, at 45 s for two and at 90 s for one.
		menu.threeStartime = Enumerable.Range (0, 12).Select (i => 30 + 5 * i).ToArray ();
		menu.TwoStarsTime = Enumerable.Range (0, 12).Select (i => 60 + 10 * i).ToArray ();
		menu.Environment = environment;
		menu.GarageEnvo = garageEnvironment;

		GarageScript garage = garageCanvas.AddComponent<GarageScript> ();
		garage.MenuCanvas = menuCanvas;
		garage.GarageCanvas = garageCanvas;
		garage.garageEnvo = garageEnvironment;
		garage.GameEnvo = environment;
		garage.MainMenu = mainMenu;
		garage.LevelSelection = levelSelection;
		// These are two vehicle objects, vehicle 0 and vehicle 1. The second is hidden so that
		// only the first shows when the garage opens; vehicleNames and vehiclePrices below line up
		// with them by index.
		garage.vehicles = Add ("vehicle", 2, garageCanvas, true);
		garage.vehicles [1].SetActive (false);
		garage.vehicleNames = new[] { "City Hatchback", "Pickup Truck" };
		// Prices are kept as strings. The Pickup Truck costs 5, so buying it with 7 cash leaves 2
		// in GarageTests.
		garage.vehiclePrices = new[] { "0", "5" };
		// The field holds the label's object, hidden at first; the message is read back through
		// its Text component.
		garage.displayMessageText = Label ("displayMessageText", garageCanvas, false).gameObject;
		garage.lessCashMessage = "Not enough cash";
		garage.selectVehicleMessage = "Buy this vehicle first";
		garage.buyButton = Add ("buyButton", garageCanvas);
		garage.OkButton = Add ("OkButton", garageCanvas, false);
		garage.Damageimage = Add ("Damageimage", garageCanvas).AddComponent<Image> ();
		garage.Aimimage = Add ("Aimimage", garageCanvas).AddComponent<Image> ();
		garage.Distanceimage = Add ("Distanceimage", garageCanvas).AddComponent<Image> ();
		garage.vehicleNameText = Label ("vehicleNameText", garageCanvas);
		garage.vehiclePricePlaceHolder = Label ("vehiclePricePlaceHolder", garageCanvas);
		garage.cashPlaceHolder = Label ("cashPlaceHolder", garageCanvas);
		garage.bgMusic = bgMusic;
		garage.ButtonPress = buttonPress;
		garage.musicSource = musicSource;
		garage.buttonsource = buttonsource;
	}

	/// <summary>
	/// Build index 2: a level with its parking spot, dialogs and controls.
	/// </summary>
	public static void Level ()
	{
		Add ("Analytics").AddComponent<GoogleAnalytics> ();
		GameObject point = Add ("Instantiation_Point");
		point.tag = "Instantiation_Point";
		// The tag lets the level find this point with GameObject.FindWithTag, and LevelTests
		// checks that the car is placed at this position.
		point.transform.position = new Vector3 (12, 0, 40);
		GameObject play = Add ("Game_Play");
		GameObject cleared = Add ("Level_ClearedDialodge");
		AudioSource bgMusic = Add ("bgMusic").AddComponent<AudioSource> ();
		bgMusic.clip = new AudioClip ("level music");

		GameController game = Add ("GameController").AddComponent<GameController> ();
		game.gameTime = Label ("gameTime", play);
		game.Arrows = Add ("Arrows");
		game.Parking_plane = Add ("Parking_plane");
		// Both controls start hidden; LevelTests sees them shown once a control mode has been
		// chosen.
		game.controls = new[] { Add ("SteeringControls", null, false), Add ("Pedals", null, false) };
		game.objectiveElements = new[] { Add ("Objective"), Add ("ObjectiveText") };
		game.controlDialogue = Add ("controlDialogue", null, false);
		game.Game_Play = play;
		game.Game_overDialodge = Add ("Game_overDialodge");
		game.Level_ClearedDialodge = cleared;
		game.PausePanel = Add ("PausePanel");
		game.CutScenePanel = Add ("CutScenePanel");
		game.loadingBG = Add ("loadingBG");
		game.Rateus_Panel = Add ("Rateus_Panel");
		game.isgaming = true;
		game.levelClearTime = Label ("levelClearTime", cleared);
		game.parkingimage = Add ("parkingimage");
		// Three stars, named star 0 to star 2, start hidden under the cleared dialog. LevelTests
		// counts the active ones as the stars awarded.
		game.stars = Add ("star", 3, cleared, false);
		// Prefabs are assets, not objects of the scene.
		game.Cars = new[] { new GameObject ("City Hatchback"), new GameObject ("Pickup Truck"), new GameObject ("Van") };
		game.bgMusic = bgMusic;
		game.buttonsource = Add ("buttonsource").AddComponent<AudioSource> ();
		game.winningSound = new AudioClip ("winning");
		game.instructions = new AudioClip ("instructions");
		game.FailedClip = new AudioClip ("failed");
		game.ButtonPress = new AudioClip ("button press");
		game.StarSound = new AudioClip ("star");
	}
}
