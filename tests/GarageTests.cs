using UnityEngine;
using Xunit;

public class GarageTests
{
	[Fact]
	public void OkConfirmsAnOwnedVehicle ()
	{
		Game.Install ();
		Game.Run ("click MenuManager.Play", "click GarageScript.buyVehicle", "click GarageScript.Ok");

		Assert.True (Game.Shown ("LevelSelection"));
		Assert.False (Game.Shown ("GarageCanvas"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SelectedVehicle"));
	}
}
