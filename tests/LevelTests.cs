using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Buys the free vehicle, confirms it and starts level n from the menu.
	/// </summary>
	public static void Play (int level)
	{
		Game.Install ();
		Game.Run ("click MenuManager.Play", "click GarageScript.buyVehicle", "click GarageScript.carSelectionOptions 1",
			"click MenuManager.PlayLevel " + level, "click MenuManager.Go");
	}

	[Fact]
	public void LeavingForTheGarageOnceDoesNotKeepTheMenuInTheGarage ()
	{
		Play (1);
		Game.Run ("click GameController.Garage");
		Assert.Equal (0, Application.loadedLevel);
		Assert.True (Game.Shown ("GarageCanvas"));

		Game.Run ("click GarageScript.carSelectionOptions 1", "click MenuManager.PlayLevel 1", "click MenuManager.Go", "click GameController.Menu");

		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Game.Shown ("Mainmenu"));
		Assert.False (Game.Shown ("GarageCanvas"));
	}
}
