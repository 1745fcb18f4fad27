/*
 * Runs the main menu scene. It switches the menu, settings, level-selection, garage, description,
 * quit and loading panels in response to button calls, and stores the sound and music on/off
 * choices in PlayerPrefs. Start reads those choices, writing defaults on the first run, and marks
 * locked levels from the saved "LockLevel" count. It then picks the opening panel from the static
 * flags ismainmenu, islevelSelection and isGarageSelection. PlayLevel saves the chosen level under
 * "LevelLoad" and fills in the star times, and Go then loads scene 2 in the background; most panel
 * changes also swap native ads through AdsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so each new MenuManager overwrites it and Instance returns the one that woke
    /// most recently.
    /// </summary>
    static MenuManager instance;

    public static MenuManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// These are the values stored under "Sound" and "Music"; GetInt returns 0 for a missing key,
    /// so an unset key reads as ON.
    /// </summary>
    const int ON = 0, OFF = 1;
  
    [Header("Canvas Panel")]
    public GameObject Mainmenu;
    public GameObject settingPanel;
    public GameObject LevelSelection;
    public GameObject Loading;
    
    public GameObject QuitDialodge;
    public GameObject loadingScreen;
    public GameObject discriptionPanel;
	public GameObject GarageCanvas;
	public GameObject MenuCanvas;
	[Header ("LevelS")]
	public GameObject[] LockLevels;
	int soundStatus, musicStatus;

    [Header("Sound Clips")]
    public AudioClip bgMusic;
    public AudioClip ButtonPress;

    public AudioSource musicSource;
    public AudioSource buttonsource;

    [Header("Settings Panel")]
    
    public GameObject[] soundOnOff;
    public GameObject[] musicOnOff;
	/// <summary>
	/// Static, so the values outlive a scene load and Start can read them to choose the first
	/// panel; of the three, only isGarageSelection is cleared here.
	/// </summary>
	public static bool ismainmenu, islevelSelection, isGarageSelection;

    [Header("Discription Panel")]
    public Text ThreeStartxt, TwoStartxt, TotalStarstxt;
 
    /// <summary>
    /// PlayLevel reads both arrays at index level number minus one, so level 12 needs at least 12
    /// entries in each.
    /// </summary>
    public int[] TwoStarsTime;
    public int[] threeStartime;

    public GameObject Environment, GarageEnvo;

    void Awake ()
    {
        // Awake runs before every Start, so other scripts can use Instance from their own Start.
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {

        
        AdsManager.Instance.nativeaddLargeBottomRight ();
        AdsManager.Instance.nativeaddmediumTopLeft ();
        AdsManager.Instance.nativeaddsmallBottomLeft ();
        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogScreen ("Main Menu");
        }
		loadingScreen.SetActive (false);

        //If is First Time set Sound and Music Status in Playerpref to ON i.e.0

        if (!PlayerPrefs.HasKey ("FirstTime")) {
            PlayerPrefs.SetInt ("FirstTime", 1);
            PlayerPrefs.SetInt ("Sound", ON);
            PlayerPrefs.SetInt ("Music", ON);

            //Set the access variable of the ON/OFF Status to ON for Sound button and to ON music button
            soundStatus = ON;
            musicStatus = ON;
        }

        //If Not First Time 
        else {
            //If music is off update UI    
            if (PlayerPrefs.GetInt ("Music") == OFF) {
                musicSource.enabled = false;
                musicStatus = OFF;
                musicOnOff [1].SetActive (true);
                musicOnOff [0].SetActive (false);
            }

            //If Sound is Off Update UI
            if (PlayerPrefs.GetInt ("Sound") == OFF) {
                buttonsource.enabled = false;
                soundOnOff [1].SetActive (true);
                soundOnOff [0].SetActive (false);
                soundStatus = OFF;

            }

        }
		// The lock overlays are set before the opening panel is chosen, so the level panel shows
		// current locks when it opens.
		UnLockingLevels ();
		//If Main menu has to be loaded
		if (ismainmenu) {
			Mainmenu.SetActive (true);
			LevelSelection.SetActive (false);
			Environment.SetActive (true);
			GarageEnvo.SetActive (false);
		}
		//If Level Selection has to be Loaded
		if (islevelSelection) {
			Level_Panel();
		}
		//For GarageOptions
		if (isGarageSelection) {
			// Cleared at once so that a later load of this scene goes to the garage only if the
			// flag is set again.
			isGarageSelection = false;
			LevelSelection.SetActive (false);
			Play ();
		}
      
    }

	/// <summary>
	/// Turns on the lock overlay for entries 0 to 10, then turns it off for the first "LockLevel"
	/// entries. With LockLevel 3, entries 0 to 2 are open and 3 to 10 stay locked; a missing key
	/// reads as 0, leaving all 11 locked.
	/// </summary>
	public void UnLockingLevels()
	{
		int loc;

        for (loc = 0; loc < 11; loc++)//activate all lock boards
		{
			LockLevels [loc].SetActive (true);
			
		}

        for (loc = 0; loc < PlayerPrefs.GetInt("LockLevel"); loc++)//current free scene
		{
			LockLevels [loc].SetActive (false);
			
		}
		loc--;
	}
    /// <summary>
    /// num is the 1-based level number. For example, num 4 stores LevelLoad 4 and shows
    /// TwoStarsTime[3] and threeStartime[3]. A num outside 1 to 12 still switches panels but
    /// changes no level data. TotalStarstxt shows the stored "Cash" value.
    /// </summary>
    public void PlayLevel (int num)
    {
        // Swaps the menu ad layout for the description layout; Go and BackDiscription later remove
        // the two ads added here.
        AdsManager.Instance.NativealargedestroyRight ();
        AdsManager.Instance.NativeamediumdestroyTopLeft ();
        AdsManager.Instance.NativeaSmalldestroyBottomLeft ();
        AdsManager.Instance.nativeaddLargeBottomLeft ();
        AdsManager.Instance.nativeaddsmallTopRight ();

        discriptionPanel.SetActive (true);
       
        Mainmenu.SetActive(false);
        LevelSelection.SetActive(false);
        // Setting up respective timings for goldstar Level wise
        buttonsource.PlayOneShot(ButtonPress, 0.5f);
        TotalStarstxt.text = PlayerPrefs.GetInt("Cash").ToString();
        Environment.SetActive(true);
        GarageEnvo.SetActive(true);

		if (num == 1) {
			PlayerPrefs.SetInt ("LevelLoad", 1);
			TwoStartxt.text = TwoStarsTime [0].ToString ();
			ThreeStartxt.text = threeStartime [0].ToString ();

		}
		if (num == 2) {
			PlayerPrefs.SetInt ("LevelLoad", 2);
			TwoStartxt.text = TwoStarsTime [1].ToString ();
			ThreeStartxt.text = threeStartime [1].ToString ();

		}
		if (num == 3) {
			PlayerPrefs.SetInt ("LevelLoad", 3);
			TwoStartxt.text = TwoStarsTime [2].ToString ();
			ThreeStartxt.text = threeStartime [2].ToString ();

		}
		if (num == 4) {
			PlayerPrefs.SetInt ("LevelLoad", 4);
			TwoStartxt.text = TwoStarsTime [3].ToString ();
			ThreeStartxt.text = threeStartime [3].ToString ();

		}
		if (num == 5) {
			PlayerPrefs.SetInt ("LevelLoad", 5);
			TwoStartxt.text = TwoStarsTime [4].ToString ();
			ThreeStartxt.text = threeStartime [4].ToString ();

		}
		if (num == 6) {
			PlayerPrefs.SetInt ("LevelLoad", 6);
			TwoStartxt.text = TwoStarsTime [5].ToString ();
			ThreeStartxt.text = threeStartime [5].ToString ();

		}
		if (num == 7) {
			PlayerPrefs.SetInt ("LevelLoad", 7);
			TwoStartxt.text = TwoStarsTime [6].ToString ();
			ThreeStartxt.text = threeStartime [6].ToString ();

		}
		if (num == 8) {
			PlayerPrefs.SetInt ("LevelLoad", 8);
			TwoStartxt.text = TwoStarsTime [7].ToString ();
			ThreeStartxt.text = threeStartime [7].ToString ();

		}
		if (num == 9) {
			PlayerPrefs.SetInt ("LevelLoad", 9);
			TwoStartxt.text = TwoStarsTime [8].ToString ();
			ThreeStartxt.text = threeStartime [8].ToString ();

		}
		if (num == 10) {
			PlayerPrefs.SetInt ("LevelLoad", 10);
			TwoStartxt.text = TwoStarsTime [9].ToString ();
			ThreeStartxt.text = threeStartime [9].ToString ();

		}
        if(num == 11)
        {
            PlayerPrefs.SetInt("LevelLoad", 11);
            TwoStartxt.text = TwoStarsTime[10].ToString();
            ThreeStartxt.text = threeStartime[10].ToString();

        }
        if (num == 12)
        {
            PlayerPrefs.SetInt("LevelLoad", 12);
            TwoStartxt.text = TwoStarsTime[11].ToString();
            ThreeStartxt.text = threeStartime[11].ToString();

        }


        //End Setting up respective timings for goldstar Level wise
    }

    /// <summary>
    /// Shows the menu canvas with the level panel and hides the main menu and garage canvas; it is
    /// called from Start and used as a button target.
    /// </summary>
    public void Level_Panel ()
    {
        MenuCanvas.SetActive (true);
        Mainmenu.SetActive (false);
        GarageCanvas.SetActive (false);
        GarageEnvo.SetActive (true);

		LevelSelection.SetActive (true);
	}

    // Update is called once per frame
    void Update ()
    {

        // GetKey stays true on every frame the key is held, but this branch hides Mainmenu, so it
        // runs only once per visit to the menu.
        if (Input.GetKey (KeyCode.Escape)) {
            //If MainMenu is Active
            if (Mainmenu.activeSelf) {
                AdsManager.Instance.HeyzapUnityAdmob ();
                QuitDialodge.SetActive (true);
                Mainmenu.SetActive (false);
            }
        }

    }

    //Function for  Music Settings
    public void switchMusicStatus ()
    {
        buttonsource.PlayOneShot(ButtonPress, 0.5f);
        //if music is on 
        if (PlayerPrefs.GetInt ("Music") == ON) {
            
            PlayerPrefs.SetInt("Music", OFF);           
            musicStatus = OFF;
			musicSource.enabled = false;

            musicOnOff [1].SetActive (true);
            musicOnOff [0].SetActive (false);
            musicSource.Stop();
        

        }

        //else if music is off
        else {
			PlayerPrefs.SetInt ("Music", ON);
			musicStatus = ON;
			musicSource.enabled = true;
     // Sets the global listener volume, so it affects every audio source, not just the music.
     AudioListener.volume = 1;
          
            musicOnOff [1].SetActive (false);
            musicOnOff [0].SetActive (true);
            musicSource.Play();
		}



    }

    //Function for Sound Settings
    public void switchSoundStatus ()
    {
        // When sound is off, buttonsource is disabled, so this click is silent on the press that
        // turns sound back on.
        buttonsource.PlayOneShot(ButtonPress, 0.5f);
        //if Sound is on
        if (PlayerPrefs.GetInt ("Sound") == ON) {
            PlayerPrefs.SetInt ("Sound", OFF);
            // Turning the source off mutes every later PlayOneShot click in this scene until it is
            // turned back on.
            buttonsource.enabled = false;

            soundStatus = OFF;
            soundOnOff [1].SetActive (true);
            soundOnOff [0].SetActive (false);
        } else {
            PlayerPrefs.SetInt ("Sound", ON);
			buttonsource.enabled = true;

            soundStatus = ON;
            soundOnOff [1].SetActive (false);
            soundOnOff [0].SetActive (true);


        }


    }

    // function defined for start button
    public void Play ()
    {
        buttonsource.PlayOneShot(ButtonPress, 0.5f);
		Mainmenu.SetActive (false);
		// Shows the garage canvas and hides the garage environment object; Start calls this when
		// isGarageSelection is set.
		GarageCanvas.SetActive (true);
GarageEnvo.SetActive(false);
        AdsManager.Instance.NativealargedestroyRight ();
        AdsManager.Instance.NativeamediumdestroyTopLeft ();
        AdsManager.Instance.NativeaSmalldestroyBottomLeft ();
        AdsManager.Instance.nativeaddLargeBottomLeft ();
    }

    // Function to be called when Yes button is pressed
    public void Yes ()
    {
        buttonsource.PlayOneShot(ButtonPress, 0.5f);

        // Application.Quit does nothing inside the editor, only in a built player.
        Application.Quit ();
    }

    // Function to be called when No button is pressed
    public void No ()
    {
        AdsManager.Instance.ShowInterstitial ();
        buttonsource.PlayOneShot(ButtonPress, 0.5f);
        QuitDialodge.SetActive (false);
        Mainmenu.SetActive (true);
    }

	public void Rateus()
	{
		// Sets the "isttime" key to 1 before opening the store page.
		PlayerPrefs.SetInt("isttime",1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.truckdriver.cargosim.offroadsimulator.hill3d");
	}

    // Function to be called when garage button is pressed 
    public void Garage ()
    {
        buttonsource.PlayOneShot(ButtonPress, 0.5f);
        // Loads build index 1 synchronously, so the frame stalls until that scene is ready.
        Application.LoadLevel(1);
    }

    // Function to be called when Option button is pressed
    public void Option ()
    {
        buttonsource.PlayOneShot(ButtonPress, 0.5f);
        Mainmenu.SetActive (false);
        settingPanel.SetActive(true);

    }



    //Function for going to back from Level Panel
    public void BackLevel ()
    {
        AdsManager.Instance.ShowInterstitial ();
        buttonsource.PlayOneShot(ButtonPress, 0.5f);
        LevelSelection.SetActive (false);
        Mainmenu.SetActive (true);
        GarageEnvo.SetActive(true);
    }



    // Function to be called for Back from Settings
    public void BackSetting ()
    {
        buttonsource.PlayOneShot(ButtonPress, 0.5f);
        Mainmenu.SetActive (true);
        settingPanel.SetActive(false);

    }

    // Function to be called when car Choice is completed
    public void Go ()
    {
        AdsManager.Instance.ShowBannerAtBottom ();
        AdsManager.Instance.NativeaSmalldestroyTopRight ();
        AdsManager.Instance.NativealargedestroyLeft ();
        AdsManager.Instance.ShowInterstitial ();

        buttonsource.PlayOneShot(ButtonPress, 0.5f);
        // The load runs in the background, so the panel changes below take effect in this frame
        // and the loading screen stays up while scene 2 loads.
        Application.LoadLevelAsync (2);
        discriptionPanel.SetActive (false);
        loadingScreen.SetActive (true);

    }

    public void BackDiscription ()
    {
        // Reverses the ad swap done in PlayLevel and restores the ads Start shows; the stored
        // LevelLoad value is left as it was.
        AdsManager.Instance.NativeaSmalldestroyTopRight ();
        AdsManager.Instance.NativealargedestroyLeft ();
        AdsManager.Instance.nativeaddLargeBottomRight ();
        AdsManager.Instance.nativeaddmediumTopLeft ();
        AdsManager.Instance.nativeaddsmallBottomLeft ();

        Mainmenu.SetActive(true);
        discriptionPanel.SetActive(false);
    }
}
