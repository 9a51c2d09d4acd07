/*
 * Boots the game under Run and checks what startup leaves behind: the settings file written on
 * first boot and read back by the next, the track catalogue, launch parameters taken from the
 * streaming assets folder, the Mac first-run display choice and the scene each boot reaches. Time
 * passes only through the wait steps given to run.does, and run.start() begins a fresh boot that
 * sees the files the earlier boot wrote.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void firstBootWritesSettingsLoadsCatalogueAndReachesSaveSlots()
	{
		using Run run = new Run();
		Assert.False(File.Exists(run.file("tchamp_settingsv100.dat")));
		// 12.1 simulated seconds is enough for boot to write settings, load the catalogue and
		// reach the save-slot scene.
		run.does("wait 12.1");
		Assert.True(File.Exists(run.file("tchamp_settingsv100.dat")));
		Assert.Equal(50, GlobalVariables.data_tracktitles.Length);
		Assert.Equal("warmup", GlobalVariables.data_tracktitles[0][2]);
		Assert.Equal("saveslot", Engine.activeScene);
	}

	[Fact]
	public void secondBootReadsTheSavedSettingsBack()
	{
		using Run run = new Run();
		run.does("wait 1");
		GlobalVariables.localsettings.maxvolume = 0.5f;
		SaverLoader.saveUpdatedSettings(GlobalVariables.localsettings);
		// Right after start the volume is back at its default of 1; only after a second of boot
		// has the saved 0.5 been read back.
		run.start();
		Assert.Equal(1f, GlobalVariables.localsettings.maxvolume);
		run.does("wait 1");
		Assert.Equal(0.5f, GlobalVariables.localsettings.maxvolume);
	}

	[Fact]
	public void playtestModeBootsOnThePlaytestCatalogueIntoPlaytest()
	{
		using Run run = new Run();
		run.streamingAssets();
		run.does("load playtest");
		GlobalVariables.playtest_mode = true;
		// The flag is set for the TESTbuildtrackdata step and again after start for the boot under
		// test, which is expected to use the 7-title playtest catalogue instead of the usual 50.
		run.does("add TESTbuildtrackdata", "wait 0.1");
		run.start();
		GlobalVariables.playtest_mode = true;
		run.does("wait 12.1");
		Assert.Equal(7, GlobalVariables.data_tracktitles.Length);
		Assert.Equal("playtest", Engine.activeScene);
	}

	[Fact]
	public void launchParametersTurnOnClassroomModeAndMissingFileChangesNothing()
	{
		using Run run = new Run();
		string folder = run.streamingAssets();
		run.does("wait 1");
		Assert.False(GlobalVariables.classroom_mode);
		// Written only after the first boot, so that boot ran without the file and left
		// classroom_mode false.
		File.WriteAllText(Path.Combine(folder, "tchamp_launchparameters.json"), "{\"classroom_mode\": true}");
		run.start();
		run.does("wait 1");
		Assert.True(GlobalVariables.classroom_mode);
		Assert.False(GlobalVariables.lockcardscreen);
		// Choosing slot 1 and confirming in its popup is expected to take classroom mode to home.
		run.does("wait 11.1", "call SaveSlotController.clickBtn1", "wait 1", "call SaveSlotController.clickConfirmInPopUp", "wait 6");
		Assert.Equal("home", Engine.activeScene);
	}

	[Fact]
	public void macFirstRunSetupSavesTheChosenDisplayThenShowsTheLogos()
	{
		using Run run = new Run();
		// Set before any time passes so branding shows the Mac first-run popup.
		GlobalVariables.build_target = "mac";
		run.does("wait 0.5");
		Assert.True(run.scene<BrandingController>().first_time_mac_popup.activeSelf);
		// Options 1 and 3 are expected to give 1920x1080 in fullscreen mode 1, checked in the
		// settings file itself through tryToLoadSettings(false).
		run.does("call BrandingController.clickFirstTimeSetupOption 1", "wait 0.3", "call BrandingController.clickFirstTimeSetupOption 3", "wait 0.3", "call BrandingController.applyMacSettings", "wait 1");
		SavedSettings saved = SaverLoader.tryToLoadSettings(false);
		Assert.Equal(1920, saved.res_w);
		Assert.Equal(1080, saved.res_h);
		Assert.Equal(1, saved.fullscreenmode);
		Assert.False(run.scene<BrandingController>().first_time_mac_popup.activeSelf);
		run.does("wait 13");
		Assert.Equal("saveslot", Engine.activeScene);
	}
}
