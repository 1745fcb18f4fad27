/*
 * Runs one driving level. Awake spawns the car picked by GarageScript.vehicleCounter at the object
 * tagged Instantiation_Point. Start resets the static cleared and game-over flags, hides the
 * dialogs and starts a timed UpdateTime tick. Skip, pressed or fired after 12 seconds, opens
 * control selection, and selectControls then sets the steering options and shows the play
 * controls. Once islevelCleared or isGameOver becomes true, the tick invokes LevelClear or
 * GameOver; LevelClear scores the run time against per-level star limits, adds cash in PlayerPrefs
 * and records progress, while the remaining public methods serve pause, restart, next-level and
 * menu buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

	/// <summary>
	/// Seconds of play, raised by one per UpdateTime tick while isgaming is true; LevelClear
	/// compares it with the star limits.
	/// </summary>
	public float presentLevelTimer;
	int mins, secs;
	/// <summary>
	/// Text rebuilt every frame by Update from presentLevelTimer, for example 125 seconds gives
	/// "02:05".
	/// </summary>
	string levelTime;
	public Text gameTime;
	public GameObject Arrows, Parking_plane;
	/// <summary>
	/// Static, so it keeps counting across scene reloads; LevelClear adds one per cleared level and
	/// its parity decides whether the rate prompt may appear.
	/// </summary>
	public static int levelCount;
	[Header ("Canvas Elements")]
	public GameObject[] controls;
	public GameObject[] objectiveElements;
	public GameObject controlDialogue;
	public GameObject Game_Play;
	public GameObject Game_overDialodge;
	public GameObject Level_ClearedDialodge;
	public GameObject PausePanel, CutScenePanel, loadingBG, Rateus_Panel;
	public bool isgaming;
	public Text levelClearTime;
	/// <summary>
	/// Static flags, cleared in Start, that UpdateTime polls to trigger LevelClear or GameOver.
	/// </summary>
	public static bool islevelCleared, isGameOver;
	public GameObject parkingimage;
	public GameObject[] stars;
	[Header ("Level Elements")]
	public GameObject[] Cars;
	public GameObject car;
	public GameObject IntsPoint;
	int typeOfControl;
	[Header ("Sound/Music")]
	public AudioSource bgMusic, buttonsource;
	public AudioClip winningSound, instructions, tempClip, FailedClip, ButtonPress, StarSound;
	/// <summary>
	/// IsGameOverSound lets the fail clip play once, iscallonce lets LevelClear's reward run once,
	/// and isocntrolshow lets Skip act once.
	/// </summary>
	public bool IsGameOverSound, iscallonce, isocntrolshow;
	/// <summary>
	/// Cleared in Start; while true, the pause-menu and garage buttons show an interstitial first.
	/// </summary>
	public static bool PauseAds;


	void Awake ()
	{
		// The car is spawned in Awake so it exists before any Start runs; a vehicleCounter outside
		// 0 to 2 spawns nothing and leaves car null.
		IntsPoint = GameObject.FindWithTag ("Instantiation_Point");

		// Undoes a near-zero scale left by Pause or GameOver before the scene was reloaded.
		Time.timeScale = 1;

//		Change Vehicle

		if (GarageScript.vehicleCounter == 0) {
			car = Instantiate (Cars [0], IntsPoint.transform.position, IntsPoint.transform.rotation);
		}
		if (GarageScript.vehicleCounter == 1) {
			car = Instantiate (Cars [1], IntsPoint.transform.position, IntsPoint.transform.rotation);
		}
		if (GarageScript.vehicleCounter == 2) {
			car = Instantiate (Cars [2], IntsPoint.transform.position, IntsPoint.transform.rotation);
		}
	}

	void Start ()
	{
		PauseAds = false;
		if (GoogleAnalytics.instance)
			GoogleAnalytics.instance.LogScreen ("Level NO = " + PlayerPrefs.GetInt ("LevelLoad"));
		

		Debug.Log ("LEvelNum=" + levelCount);


		Rateus_Panel.SetActive (false);

		isocntrolshow = true;

		// Invoke timing follows Time.timeScale, so the near-zero scale set by Pause and GameOver
		// practically halts this tick.
		InvokeRepeating ("UpdateTime", 0f, 1f);
		islevelCleared = false;
		isGameOver = false;
		Game_overDialodge.SetActive (false);
		PausePanel.SetActive (false);
		Level_ClearedDialodge.SetActive (false);
		loadingBG.SetActive (false);
		Game_Play.SetActive (false);
		Arrows.SetActive (true);
		controlDialogue.SetActive (true);

		PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Cash"));

		// A stored Music value of 1 silences the whole listener and the background music; any
		// other value keeps music on.
		if (PlayerPrefs.GetInt ("Music") == 1) {
			AudioListener.volume = 0;
			bgMusic.enabled = false;
		} else {
            bgMusic.enabled = true;
		}

		// A stored Sound value of 1 disables only the button clips.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			buttonsource.enabled = false;
		} else {
			buttonsource.enabled = true;
		}

		iscallonce = true;
		IsGameOverSound = true;
		// Moves on to control selection after 12 seconds if the player has not skipped;
		// isocntrolshow makes a second call do nothing.
		Invoke ("Skip", 12f);
	}

	void UpdateTime ()
	{
        
		if (isgaming) {
			gameTime.text = levelTime;

			presentLevelTimer = presentLevelTimer + 1f;
		}


		// Checked on every tick while the flag stays set, so LevelClear is invoked again and
		// again; iscallonce limits its reward part to the first call.
		if (islevelCleared) {



			Invoke ("LevelClear", 0.5f);
		}

		// GameOver is likewise repeated each tick, and IsGameOverSound keeps the fail clip to one
		// play.
		if (isGameOver) {
			Invoke ("GameOver", 0.5f);
		}
	}

	void Update ()
	{

       
		// Cast to int before dividing, so 125.0 becomes 125, giving mins 2 and secs 5.
		mins = (int)presentLevelTimer / 60;
		secs = (int)presentLevelTimer % 60;
		levelTime = string.Format ("{0:00}:{1:00}", mins, secs);
	}

	/// <summary>
	/// Button handler that receives the chosen steering mode (0 to 2) before entering play mode.
	/// </summary>
	public void selectControls (int controlsType)
	{
		Game_Play.SetActive (true);
		typeOfControl = controlsType;
		switchToPlayMode ();
	}

	public void Garage ()
	{
		if (PauseAds) {
			AdsManager.Instance.ShowInterstitial ();
		}
		buttonsource.PlayOneShot (ButtonPress, 0.5F);
		if (PlayerPrefs.GetInt ("Music") == 0) {
			AudioListener.volume = 1;
		}
		Time.timeScale = 1;
		// LoadLevel completes at the end of the frame, so the flag set on the next line is already
		// in place when the menu scene starts.
		Application.LoadLevel (0);
		MenuManager.isGarageSelection = true;
	}


	public void Skip ()
	{

		// Acts only while the intro is still showing, so a manual tap and the later 12-second
		// Invoke do not both run it.
		if (isocntrolshow) {
			buttonsource.PlayOneShot (ButtonPress, 0.5F);
			parkingimage.SetActive (false);
			isocntrolshow = false;
			controlSelectionFunction ();
			if (PlayerPrefs.GetInt ("Music") == 0) {
				// Keeps the original background clip; GameOver and LevelClear later replace
				// bgMusic.clip.
				tempClip = bgMusic.clip;
				bgMusic.Play ();
				bgMusic.loop = true;
                bgMusic.enabled = true;
			}
		}
	}


	///RateUs FUnction
	public void RateUs ()
	{
		Level_ClearedDialodge.SetActive (true);
		Rateus_Panel.SetActive (false);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.parkinggame");
		// Storing isttime stops LevelClear from offering the rate prompt again.
		PlayerPrefs.SetInt ("isttime", 1);



	}


	//Nothanks FUnction
	public void NOtNow ()
	{
		// Leaves isttime unset, so the prompt can appear again after a later even-numbered clear.
		Rateus_Panel.SetActive (false);
		Level_ClearedDialodge.SetActive (true);
	}


	void switchToPlayMode ()
	{
		isocntrolshow = false;
		buttonsource.PlayOneShot (ButtonPress, 0.5F);
		controlDialogue.SetActive (false);
		foreach (GameObject control in controls) {
			control.SetActive (true);
		}
		// Mode 0 and unknown values enable neither steering flag; 1 enables the steering wheel and
		// 2 the accelerometer.
		switch (typeOfControl) {
		case 0: 
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			break;
		case 1:
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = true;
			break;
		case 2:
			RCC_Settings.Instance.useAccelerometerForSteering = true;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			break;
		default:
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			break;


		}

	}

	public void controlSelectionFunction ()
	{
		// The objective items are destroyed rather than hidden, so they stay gone for the rest of
		// this scene load.
		foreach (GameObject objective in objectiveElements) {
			Destroy (objective);
		}
		CutScenePanel.SetActive (false);
		controlDialogue.SetActive (true);
	}

	public void Pause ()
	{
		AdsManager.Instance.HeyzapUnityAdmobPause ();
		AudioListener.volume = 0;

		bgMusic.enabled = false;
		buttonsource.PlayOneShot (ButtonPress, 0.5F);
		Game_Play.SetActive (false);
		PausePanel.SetActive (true);


		// A tiny scale rather than 0 still stops physics and scaled timers in practice; Resume and
		// every scene change set it back to 1.
		Time.timeScale = 0.0001f;
	}

	public void Resume ()
	{
		// Sound is restored only if the stored Music setting allows it, since Pause silenced
		// everything.
		if (PlayerPrefs.GetInt ("Music") == 0) {
			AudioListener.volume = 1;

			bgMusic.enabled = true;
		}
		buttonsource.PlayOneShot (ButtonPress, 0.5F);
		Game_Play.SetActive (true);
		PausePanel.SetActive (false);
		Time.timeScale = 1;
	}

	public void restart ()
	{
		Debug.Log ("HASHS  " + PlayerPrefs.GetInt ("LevelLoad"));
		// Chooses between two ad calls by whether the stored level number is even or odd; next and
		// Menu use the same rule.
		if (PlayerPrefs.GetInt ("LevelLoad") % 2 == 0) {
			AdsManager.Instance.HeyzapUnityAdmob ();
		} else {
			AdsManager.Instance.UnityHeyzapAdmob ();
		}

		buttonsource.PlayOneShot (ButtonPress, 0.5F);
		if (PlayerPrefs.GetInt ("Music") == 0) {
			AudioListener.volume = 1;

			bgMusic.enabled = true;
		}

		// Movement.ismoving2 is static and survives the reload, so it is cleared here.
		Movement.ismoving2 = false;
		Time.timeScale = 1;
		Application.LoadLevelAsync (Application.loadedLevel);
	}

	/// <summary>
	/// Same reload as restart, reached from the pause menu, with an interstitial only when PauseAds
	/// is set.
	/// </summary>
	public void restartPause ()
	{
		if (PauseAds) {
			AdsManager.Instance.ShowInterstitial ();
		}

		buttonsource.PlayOneShot (ButtonPress, 0.5F);
		if (PlayerPrefs.GetInt ("Music") == 0) {
			AudioListener.volume = 1;

			bgMusic.enabled = true;
		}

		Movement.ismoving2 = false;
		Time.timeScale = 1;
		Application.LoadLevelAsync (Application.loadedLevel);
	}


	public void next ()
	{ 
		Debug.Log ("HASHS  " + PlayerPrefs.GetInt ("LevelLoad"));
		if (PlayerPrefs.GetInt ("LevelLoad") % 2 == 0) {
			AdsManager.Instance.HeyzapUnityAdmob ();
		} else {
			AdsManager.Instance.UnityHeyzapAdmob ();
		}
		if (PlayerPrefs.GetInt ("Music") == 0) {
			bgMusic.enabled = true;
			AudioListener.volume = 1;
		}
		Movement.ismoving2 = false;
		MenuManager.islevelSelection = true;
		// Loads scene 1 with islevelSelection set and shows loadingBG while the asynchronous load
		// runs.
		Application.LoadLevelAsync (1);
		loadingBG.SetActive (true);
	}

	public void GameOver ()
	{
		Game_Play.SetActive (false);



		Game_overDialodge.SetActive (true);
		Arrows.SetActive (false);
		Time.timeScale = 0.000001f;
		if (IsGameOverSound&&PlayerPrefs.GetInt ("Music") == 0) {
			bgMusic.clip = FailedClip;
			bgMusic.loop = false;
			bgMusic.Play ();
			IsGameOverSound = false;
		}
	}

	/// <summary>
	/// Star1 to Star3 are called by delayed Invokes from LevelClear; each shows one star and plays
	/// the star sound.
	/// </summary>
	public void Star2 ()
	{
		stars [1].SetActive (true);
		buttonsource.PlayOneShot (StarSound, 0.5f);
	}

	public void Star3 ()
	{
		stars [2].SetActive (true);
		buttonsource.PlayOneShot (StarSound, 0.5f);
	}

	/// <summary>
	/// In the two- and three-star cases stars[0] is already active, so this call only adds the
	/// sound.
	/// </summary>
	public void Star1 ()
	{
		stars [0].SetActive (true);
		buttonsource.PlayOneShot (StarSound, 0.5f);
	}


	public void LevelClear ()
	{
		levelClearTime.text = levelTime;
		Arrows.SetActive (false);
		Parking_plane.SetActive (false);

		// UpdateTime keeps calling LevelClear every tick, so this block runs on the first call
		// only.
		if (iscallonce) {
			iscallonce = false;
			levelCount = levelCount + 1;
			// On even counts the rate prompt shows until isttime exists, and after that the
			// cleared dialog shows directly; on odd counts the dialog is shown at the end of every
			// call.
			if (levelCount % 2 == 0) {
				if (!PlayerPrefs.HasKey ("isttime")) {
					Rateus_Panel.SetActive (true);
				}

				if (PlayerPrefs.HasKey ("isttime")) {
					Level_ClearedDialodge.SetActive (true);
				}

			}
			if (PlayerPrefs.GetInt ("Music") == 0) {
				bgMusic.clip = winningSound;
				bgMusic.loop = false;
				bgMusic.Play ();
			}
			// The star limits are per-level arrays indexed by LevelLoad minus 1, so level 1 uses
			// entry 0. With a three-star limit of 60 and a two-star limit of 90, a 75-second run
			// adds 2 cash and shows two stars.
			if (presentLevelTimer <= MenuManager.Instance.threeStartime [PlayerPrefs.GetInt ("LevelLoad") - 1]) {
				PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + 3);
				stars [0].SetActive (true);
				Invoke ("Star1", 1f);
				Invoke ("Star2", 1.6f);
				Invoke ("Star3", 2.2f);
			} else if (presentLevelTimer <= MenuManager.Instance.TwoStarsTime [PlayerPrefs.GetInt ("LevelLoad") - 1]) {
				PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + 2);
				stars [0].SetActive (true);
				Invoke ("Star1", 1f);
				Invoke ("Star2", 1.6f);
			} else {
				PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + 1);
				Invoke ("Star1", 1f);
			}
			CheckingLockLogic ();
		}
		isgaming = false;
		// Puts time back to normal so the delayed Star invokes fire on schedule.
		Time.timeScale = 1;
		parkingimage.SetActive (false);
		if (levelCount % 2 == 1) {
			Level_ClearedDialodge.SetActive (true);
		}
		Game_Play.SetActive (false);
	}


	/// <summary>
	/// Loads the same scene 1 as next but flags the main menu instead of level selection.
	/// </summary>
	public void Menu ()
	{
		Debug.Log ("HASHS  " + PlayerPrefs.GetInt ("LevelLoad"));
		if (PlayerPrefs.GetInt ("Music") == 0) {
			bgMusic.enabled = true;
			AudioListener.volume = 1;
		}
		if (PlayerPrefs.GetInt ("LevelLoad") % 2 == 0) {
			AdsManager.Instance.HeyzapUnityAdmob ();
		} else {
			AdsManager.Instance.UnityHeyzapAdmob ();
		}
		MenuManager.ismainmenu = true;
		MenuManager.islevelSelection = false;
		Movement.ismoving2 = false;
		Application.LoadLevel (1);
		Time.timeScale = 1;
	}

	public void MenuPause ()
	{
		if (PlayerPrefs.GetInt ("Music") == 0) {
				bgMusic.enabled = true;
			AudioListener.volume = 1;
		}


		if (PauseAds) {
			AdsManager.Instance.ShowInterstitial ();
		}


		MenuManager.ismainmenu = true;
		MenuManager.islevelSelection = false;
		Movement.ismoving2 = false;
		Application.LoadLevel (1);
		Time.timeScale = 1;
	}


	/// <summary>
	/// On the first clear of each level from 1 to 11, sets LockLevel to that level and stores a
	/// per-level marker key. Replaying an already cleared level leaves LockLevel unchanged, and
	/// higher level numbers record nothing.
	/// </summary>
	public void CheckingLockLogic ()
	{
		if (PlayerPrefs.GetInt ("LevelLoad") == 1 && !PlayerPrefs.HasKey ("oneFirstTime")) {
			PlayerPrefs.SetInt ("oneFirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 1);
		}
		if (PlayerPrefs.GetInt ("LevelLoad") == 2 && !PlayerPrefs.HasKey ("twoFirstTime")) {
			PlayerPrefs.SetInt ("twoFirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 2);
		}
		if (PlayerPrefs.GetInt ("LevelLoad") == 3 && !PlayerPrefs.HasKey ("3FirstTime")) {
			PlayerPrefs.SetInt ("3FirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 3);
		}
		if (PlayerPrefs.GetInt ("LevelLoad") == 4 && !PlayerPrefs.HasKey ("4FirstTime")) {
			PlayerPrefs.SetInt ("4FirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 4);
		}
		if (PlayerPrefs.GetInt ("LevelLoad") == 5 && !PlayerPrefs.HasKey ("5FirstTime")) {
			PlayerPrefs.SetInt ("5FirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 5);
		}
		if (PlayerPrefs.GetInt ("LevelLoad") == 6 && !PlayerPrefs.HasKey ("6FirstTime")) {
			PlayerPrefs.SetInt ("6FirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 6);
		}
		if (PlayerPrefs.GetInt ("LevelLoad") == 7 && !PlayerPrefs.HasKey ("7FirstTime")) {
			PlayerPrefs.SetInt ("7FirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 7);
		}
		if (PlayerPrefs.GetInt ("LevelLoad") == 8 && !PlayerPrefs.HasKey ("8FirstTime")) {
			PlayerPrefs.SetInt ("8FirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 8);
		}
		if (PlayerPrefs.GetInt ("LevelLoad") == 9 && !PlayerPrefs.HasKey ("9FirstTime")) {
			PlayerPrefs.SetInt ("9FirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 9);
		}
		if (PlayerPrefs.GetInt ("LevelLoad") == 10 && !PlayerPrefs.HasKey ("10FirstTime")) {
			PlayerPrefs.SetInt ("10FirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 10);
		}
		if (PlayerPrefs.GetInt ("LevelLoad") == 11 && !PlayerPrefs.HasKey ("11FirstTime")) {
			PlayerPrefs.SetInt ("11FirstTime", 1);
			PlayerPrefs.SetInt ("LockLevel", 11);
		}
	}
}
