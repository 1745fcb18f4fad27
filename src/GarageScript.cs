/*
 * Drives the vehicle garage screen. The left and right buttons cycle vehicleCounter between
 * vehicles 0 and 1, toggle their models and refresh the name, price, cash and buy state. Ownership
 * is kept in PlayerPrefs keys named "Vehicle " plus the index, and buyVehicle sets that key and
 * takes the parsed price from Cash when affordable. Stat bars grow over half a second: a vehicle
 * change resets bartimer, and Update advances it and redraws the flagged vehicle's stats. Ok moves
 * on to level selection only for an owned vehicle, and the static vehicleCounter is what
 * GameController reads to spawn the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageScript : MonoBehaviour {
	
	public GameObject MenuCanvas,GarageCanvas,garageEnvo,GameEnvo,MainMenu,LevelSelection;
	public GameObject[] vehicles;
	/// <summary>
	/// Static so GameController can still read the chosen index after the scene change.
	/// </summary>
	public static int vehicleCounter, CarIndex;
	public string[] vehiclePrices, vehicleNames;
	public GameObject displayMessageText, buyButton, OkButton;
	public Image Damageimage, Aimimage, Distanceimage;
	public Text vehiclePricePlaceHolder,cashPlaceHolder, vehicleNameText;
	public string lessCashMessage, selectVehicleMessage;
	[Header ("Sound Clips")]
	public AudioClip bgMusic, ButtonPress;
	public AudioSource musicSource, buttonsource;
	public bool isgirl;
	/// <summary>
	/// Seconds since the last vehicle change, stopped near 0.5 by Update; the stat bars scale with
	/// it.
	/// </summary>
	public float bartimer;
	public bool timer;
	/// <summary>
	/// Mark whose stats Update keeps redrawing; updateCarStats sets exactly one of them when given
	/// 0, 1 or 2.
	/// </summary>
	public bool istimer1,istimer2,istimer3;
	
	// Use this for initialization
    void Start () {
		// With bartimer at 0 the bars start empty, and Update then grows them.
		updateCarStats(0);
		updateVehicleName(0);
		updateCashOptions(0);
		updateCarStats(0);
		// Makes the garage open on vehicle 0, matching the models activated below.
		vehicleCounter =0;
		vehicles[0].SetActive(true);
		vehicles[1].SetActive(false);
		if (!PlayerPrefs.HasKey ("FirstTime2")) {
			PlayerPrefs.SetInt ("FirstTime2", 1);
		}
		if (PlayerPrefs.GetInt ("Music") == 1) {
			musicSource.enabled = false;
		}
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			buttonsource.enabled = false;
		}
	}
	
	// Update is called once per frame
    void Update () {
		// bartimer grows while timer is set and stops once it reaches 0.5; at 60 frames per second
		// it climbs about 0.017 per frame, so it can pass 0.5 by up to one frame's step.
		if(timer)
		{
			bartimer+= Time.deltaTime;
		}
		if (bartimer >= 0.5f) {
			timer = false;
		} else {
			timer = true;
		}
		// OK is shown only when the buy button is hidden, that is, when the shown vehicle is
		// owned.
		if (buyButton.activeSelf) {
			OkButton.SetActive (false);
		} else {
			OkButton.SetActive (true);
		}


		if (istimer1) {
			updateCarStats (0);
		}
		if (istimer2) {
			updateCarStats (1);
		}
		if (istimer3) {
			updateCarStats (2);
		}

	}

	public void Menu ()
	{
		AdsManager.Instance.NativealargedestroyLeft();
		AdsManager.Instance.nativeaddLargeBottomRight();
		AdsManager.Instance.nativeaddmediumTopLeft();
		AdsManager.Instance.nativeaddsmallBottomLeft();

		MenuManager.ismainmenu = true;
		MenuManager.islevelSelection = false;
		buttonsource.PlayOneShot (ButtonPress, 0.5F);
		MenuCanvas.SetActive(true);
		GarageCanvas.SetActive(false);
		garageEnvo.SetActive(true);
		GameEnvo.SetActive(true);
		MainMenu.SetActive(true);
		// The garage stays loaded, so it shows vehicle 0 again to match the counter.
		vehicleCounter = 0;
		vehicles[0].SetActive(true);
		vehicles[1].SetActive(false);
		updateVehicleName(0);
		updateCashOptions(0);
		updateCarStats(0);

	}

	public void Ok ()
	{
		// Option 1 is the confirm path of carSelectionOptions.
		carSelectionOptions (1);
	}


	public void carSelectionOptions(int option)
	{
		// Option 1 confirms, 2 shows the previous vehicle, 3 the next, 4 only plays a click and 0
		// does nothing; other values log a message.
		switch (option) 
		{
		case 0:
			break;
		case 1:
			// Only an owned vehicle (stored value 1) is saved as SelectedVehicle and opens level
			// selection; otherwise the select message is shown.
			if(PlayerPrefs.GetInt("Vehicle "+vehicleCounter.ToString ()) == 1)
			{
				AdsManager.Instance.NativealargedestroyLeft();
				AdsManager.Instance.nativeaddLargeBottomRight();
				AdsManager.Instance.nativeaddmediumTopLeft();
				AdsManager.Instance.nativeaddsmallBottomLeft();
				PlayerPrefs.SetInt("SelectedVehicle",vehicleCounter);
				MenuCanvas.SetActive(true);
				GarageCanvas.SetActive(false);
				garageEnvo.SetActive(true);
				LevelSelection.SetActive(true);
				MenuManager.islevelSelection = true;
			}
			else
			{	
				displayMessageText.SetActive(true);
				displayMessageText.GetComponentInChildren<Text>().text = selectVehicleMessage;
			}
			break;
		case 2:
			buttonsource.PlayOneShot (ButtonPress, 0.5F);
			disappearMessage();
			// Restarts the bar animation for the newly shown vehicle.
			bartimer = 0;
			int tempCounter1;
			// Wraps between the two vehicles: from 0 it jumps to 1, otherwise it steps down;
			// tempCounter1 is the model to hide.
			if(vehicleCounter == 0)
			{
				vehicleCounter = 1;
				tempCounter1 = 0;
			}
			else
			{
				vehicleCounter--;
				tempCounter1 = vehicleCounter + 1;
			}	
			vehicles[tempCounter1].SetActive(false);
			vehicles[vehicleCounter].SetActive(true);
			updateVehicleName(vehicleCounter);
			updateCashOptions (vehicleCounter);
			updateCarStats (vehicleCounter);
			break;
			
		case  3:
			buttonsource.PlayOneShot (ButtonPress, 0.5F);
			disappearMessage();
			bartimer = 0;
			int tempCounter2;
			// Mirror of the previous case: from 1 it wraps to 0, otherwise it steps up and hides
			// the model below.
			if(vehicleCounter == 1)
			{
				vehicleCounter = 0;
				tempCounter2 = 1;
			}
			else
			{
				vehicleCounter++;
				tempCounter2 = vehicleCounter - 1;
			}	
			vehicles[tempCounter2].SetActive(false);
			vehicles[vehicleCounter].SetActive(true);
			updateVehicleName(vehicleCounter);
			updateCashOptions (vehicleCounter);
			updateCarStats (vehicleCounter);
			break;
		case 4:
			buttonsource.PlayOneShot (ButtonPress, 0.5F);
			break;
		default:
			Debug.Log("Invalid argument in Play Screen Dialogue");
			break;
		}
	}
	
	void updateVehicleName(int veh)
	{
		vehicleNameText.text = vehicleNames[veh];
	}
	
	void updateCashOptions(int veh)
	{
		vehiclePricePlaceHolder.text = vehiclePrices[veh];
		cashPlaceHolder.text = PlayerPrefs.GetInt("Cash").ToString(); 
		
		// An unset key reads as 0, so a vehicle that was never bought shows the buy button.
		if(PlayerPrefs.GetInt("Vehicle "+veh.ToString()) == 0)
		{
			buyButton.SetActive(true);
		}
		else
			buyButton.SetActive(false);
	}
	
	void updateCarStats(int veh)
	{
		if(veh == 0)
		{
			istimer1 = true;
			istimer2 = false;
			istimer3 = false;

			// Each bar reaches its target over half a second; for vehicle 0 at bartimer 0.25,
			// Damage is 0.5 * 0.25 / 0.5 = 0.25, half its 0.5 target.
			Damageimage.fillAmount = 0.5f * bartimer / 0.5f;
			Aimimage.fillAmount = 0.6f * bartimer / 0.5f;
			Distanceimage.fillAmount = 0.4f * bartimer / 0.5f;
		}
		if(veh == 1)
		{
			istimer1 = false;
			istimer2 = true;
			istimer3 = false;

			Damageimage.fillAmount = 0.65f * bartimer / 0.5f;
			Aimimage.fillAmount = 0.55f * bartimer / 0.5f;
			Distanceimage.fillAmount = 0.7f * bartimer / 0.5f;
		}
		if(veh==2)
		{
			istimer1 = false;
			istimer2 = false;
			istimer3 = true;

			Damageimage.fillAmount = 0.75f * bartimer / 0.5f;
			Aimimage.fillAmount = 0.8f * bartimer / 0.5f;
			Distanceimage.fillAmount = 0.75f * bartimer / 0.5f;
		}
	}
	
	

	//////////START Buy fUNCTION

	public void buyVehicle()
	{
		buttonsource.PlayOneShot (ButtonPress, 0.5F);
		// Prices are strings parsed on each use, and cash equal to the price is enough; for
		// example, 500 cash and a price of 300 leave 200 and mark the vehicle owned.
		if(PlayerPrefs.GetInt("Cash") >= int.Parse(vehiclePrices[vehicleCounter]))
		{
			PlayerPrefs.SetInt("Vehicle "+vehicleCounter.ToString (),1);
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - int.Parse(vehiclePrices[vehicleCounter]));
			// The refresh hides the buy button and shows the new cash, which lets Update bring
			// back OK.
			updateCashOptions(vehicleCounter);
		}
		else
		{
			displayMessageText.SetActive(true);
			displayMessageText.GetComponentInChildren<Text>().text = lessCashMessage;
			// The not-enough-cash message hides itself after 7 seconds, or sooner if the vehicle
			// is changed.
			Invoke("disappearMessage",7f);
		}
	}
	
	public void disappearMessage()
	{
		displayMessageText.SetActive(false);
	}
}
