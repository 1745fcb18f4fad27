using UnityEngine;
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
	}
}
