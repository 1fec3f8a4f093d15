using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstLaunchGrantsThePistolAndALaterLaunchLoadsWhatWasSaved()
	{
		Launch.FreshInstall();
		Launch.Run("frames 2");
		Assert.Equal(new[] { "Pistol_9mm" }, GlobalVariables.My_Weapons);
		Assert.Equal("Pistol_9mm", PlayerPrefs.GetString("My_Weapons"));

		PlayerPrefs.SetString("My_Weapons", "Pistol_9mm,ShotGun");
		PlayerPrefs.SetInt("GoldGained", 120);
		Launch.Relaunch();
		Launch.Run("frames 2");
		Assert.Equal(new[] { "Pistol_9mm", "ShotGun" }, GlobalVariables.My_Weapons);
		Assert.Equal(120, GlobalVariables.GoldGained);
		Assert.Equal("ShotGun", GlobalVariables.My_Weapons_InGame[0]);
	}
}
