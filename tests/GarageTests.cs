/*
 * Checks the garage that the menu's Play button opens. The tests cover browsing the two vehicles
 * with wrap-around, the stat bars filling over frames, buying from saved cash, the timed
 * not-enough-cash message, confirming an owned vehicle and returning to the menu. Each test starts
 * from Game.Install, which clears the prefs and the scripts' static fields. It then drives the
 * game only through the example's commands and afterwards reads the scene's objects and
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
	[Fact]
	public void BrowsingWrapsBetweenTheTwoVehiclesAndFillsTheStatBars ()
	{
		Game.Install ();
		// The half-second wait of 16 frames lets the stat bars reach their values; the first
		// vehicle's damage bar then reads 0.5.
		Game.Run ("click MenuManager.Play", "wait 0.5");
		GarageScript garage = Game.Get<GarageScript> ();

		Assert.True (Game.Shown ("GarageCanvas"));
		// A fresh install shows vehicle 0 with price 0 and cash 0, since a missing Cash key reads
		// 0.
		Assert.Equal ("City Hatchback", garage.vehicleNameText.text);
		Assert.Equal ("0", garage.vehiclePricePlaceHolder.text);
		Assert.Equal ("0", garage.cashPlaceHolder.text);
		Assert.Equal (0.5f, garage.Damageimage.fillAmount, 2);
		Assert.True (Game.Shown ("buyButton"));
		Assert.False (Game.Shown ("OkButton"));

		// Option 3 steps to the next vehicle. Its bars restart near empty and climb, reaching 0.65
		// and 0.7 after 16 more frames.
		Game.Run ("click GarageScript.carSelectionOptions 3");
		Assert.Equal ("Pickup Truck", garage.vehicleNameText.text);
		Assert.Equal ("5", garage.vehiclePricePlaceHolder.text);
		Assert.True (garage.Damageimage.fillAmount < 0.1f);
		Assert.True (garage.vehicles [1].activeSelf);
		Assert.False (garage.vehicles [0].activeSelf);

		Game.Run ("wait 0.5");
		Assert.Equal (0.65f, garage.Damageimage.fillAmount, 2);
		Assert.Equal (0.7f, garage.Distanceimage.fillAmount, 2);

		// Option 3 on the last vehicle wraps to the first, and option 2 on the first wraps back to
		// the last.
		Game.Run ("click GarageScript.carSelectionOptions 3");
		Assert.Equal ("City Hatchback", garage.vehicleNameText.text);
		Game.Run ("click GarageScript.carSelectionOptions 2");
		Assert.Equal ("Pickup Truck", garage.vehicleNameText.text);
	}

	[Fact]
	public void UnknownOptionsChangeNothing ()
	{
		Game.Install ();
		// Options 0 and 9 each print Invalid argument and leave the counter at vehicle 1.
		Game.Run ("click MenuManager.Play", "click GarageScript.carSelectionOptions 3");
		GarageScript garage = Game.Get<GarageScript> ();

		string printed = Game.Run ("click GarageScript.carSelectionOptions 0", "click GarageScript.carSelectionOptions 9");

		Assert.Contains ("Invalid argument", printed);
		// vehicleCounter is static. Game.Install resets it to 0, so each test starts on vehicle 0.
		Assert.Equal (1, GarageScript.vehicleCounter);
		Assert.Equal ("Pickup Truck", garage.vehicleNameText.text);
		Assert.True (Game.Shown ("GarageCanvas"));
	}

	[Fact]
	public void BuyingTakesThePriceFromCash ()
	{
		Game.Install ();
		// With 7 cash, buying the Pickup Truck at 5 leaves 2, which is stored under Cash and shown
		// in the cash label; the Vehicle 1 key set to 1 marks the truck as owned.
		PlayerPrefs.SetInt ("Cash", 7);

		Game.Run ("click MenuManager.Play", "click GarageScript.carSelectionOptions 3", "click GarageScript.buyVehicle");

		Assert.Equal (1, PlayerPrefs.GetInt ("Vehicle 1"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal ("2", Game.Get<GarageScript> ().cashPlaceHolder.text);
		// Once the vehicle is owned, the buy button gives way to Ok.
		Assert.False (Game.Shown ("buyButton"));
		Assert.True (Game.Shown ("OkButton"));
	}

	[Fact]
	public void TooLittleCashBuysNothingAndTheMessageHidesAfterSevenSeconds ()
	{
		Game.Install ();
		// 4 cash is below the price of 5, so nothing is spent and no ownership key is written.
		PlayerPrefs.SetInt ("Cash", 4);

		Game.Run ("click MenuManager.Play", "click GarageScript.carSelectionOptions 3", "click GarageScript.buyVehicle");
		Assert.Equal (4, PlayerPrefs.GetInt ("Cash"));
		Assert.False (PlayerPrefs.HasKey ("Vehicle 1"));
		Assert.True (Game.Shown ("displayMessageText"));
		Assert.Equal ("Not enough cash", Game.Get<GarageScript> ().displayMessageText.GetComponentInChildren<Text> ().text);

		// The click's own frame plus 208 frames make 6.53 s, short of seven; 16 more frames make
		// 7.03 s, past it.
		Game.Run ("wait 6.5");
		Assert.True (Game.Shown ("displayMessageText"));
		Game.Run ("wait 0.5");
		Assert.False (Game.Shown ("displayMessageText"));
	}

	[Fact]
	public void OkConfirmsAnOwnedVehicle ()
	{
		Game.Install ();
		// Vehicle 0 costs 0, so buying it with 0 cash succeeds and Ok can then confirm it.
		Game.Run ("click MenuManager.Play", "click GarageScript.buyVehicle", "click GarageScript.Ok");

		Assert.True (Game.Shown ("LevelSelection"));
		Assert.False (Game.Shown ("GarageCanvas"));
		// GetInt also reads 0 for a missing key, so HasKey is what shows that SelectedVehicle was
		// written.
		Assert.Equal (0, PlayerPrefs.GetInt ("SelectedVehicle"));
		Assert.True (PlayerPrefs.HasKey ("SelectedVehicle"));
	}

	[Fact]
	public void AVehicleNotOwnedCannotBeConfirmed ()
	{
		Game.Install ();
		// Option 1 confirms the current vehicle as Ok does. Vehicle 0 was never bought here, so
		// the garage stays open and shows the message.
		Game.Run ("click MenuManager.Play", "click GarageScript.carSelectionOptions 1");

		Assert.True (Game.Shown ("displayMessageText"));
		Assert.Equal ("Buy this vehicle first", Game.Get<GarageScript> ().displayMessageText.GetComponentInChildren<Text> ().text);
		Assert.True (Game.Shown ("GarageCanvas"));
		Assert.False (Game.Shown ("LevelSelection"));
		Assert.False (PlayerPrefs.HasKey ("SelectedVehicle"));
	}

	[Fact]
	public void MenuLeavesTheGarage ()
	{
		Game.Install ();
		// After Menu, opening the garage again starts from vehicle 0, not from the Pickup Truck
		// that was on show.
		Game.Run ("click MenuManager.Play", "click GarageScript.carSelectionOptions 3", "click GarageScript.Menu");

		Assert.True (Game.Shown ("Mainmenu"));
		Assert.False (Game.Shown ("GarageCanvas"));

		Game.Run ("click MenuManager.Play");
		GarageScript garage = Game.Get<GarageScript> ();
		Assert.Equal ("City Hatchback", garage.vehicleNameText.text);
		Assert.True (garage.vehicles [0].activeSelf);
		Assert.False (garage.vehicles [1].activeSelf);
	}
}
