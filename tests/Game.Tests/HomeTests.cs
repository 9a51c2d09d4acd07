/*
 * Drives the home screen through a fresh save. It checks where each menu button leads, which modes
 * keep buttons shut, and that settings reach the engine, the saved settings file or the
 * achievement store. The settings covered are graphics, audio, controls, keyboard, accessibility
 * and latency. The home helper starts a new game and then loads home. Tests that must change
 * settings or save flags before home loads build their Run themselves. Results are read back from
 * live engine objects such as Screen, QualitySettings and the audio mixer, or from disk through
 * SaverLoader.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
	/// <summary>
	/// Starts a new game, loads home and waits one second. Tests that need state changed before
	/// home loads cannot use this helper.
	/// </summary>
	static Run home()
	{
		Run run = new Run();
		run.newGame();
		run.does("load home", "wait 1");
		return run;
	}

	[Fact]
	public void menuButtonsLoadTheirScenes()
	{
		using Run run = home();
		// btnclick1 and btnclick4 both lead to charselect; they differ only in the destination
		// left for after it. Home is reloaded between clicks because each click leaves the scene.
		run.does("call HomeController.btnclick1", "wait 1.5");
		Assert.Equal("charselect", Engine.activeScene);
		Assert.Equal("levelselect", GlobalVariables.scene_destination);
		run.does("load home", "wait 1", "call HomeController.btnclick4", "wait 1.5");
		Assert.Equal("charselect", Engine.activeScene);
		Assert.Equal("freeplay", GlobalVariables.scene_destination);
		run.does("load home", "wait 1", "call HomeController.btnclick2", "wait 1.5");
		Assert.Equal("cards", Engine.activeScene);
		run.does("load home", "wait 1", "call HomeController.btnclick5", "wait 1.5");
		Assert.Equal("tootvessel", Engine.activeScene);
		// The fifth button opens tootvessel with the treble scene chosen.
		Assert.Equal("treble", GlobalVariables.tootscene);
	}

	[Fact]
	public void lockedModesKeepTheirButtonsShut()
	{
		using Run run = home();
		GlobalVariables.lockcardscreen = true;
		GlobalVariables.classroom_mode = true;
		// With both the card-screen lock and classroom mode on, neither the cards button nor
		// btnclick5 leaves home.
		run.does("call HomeController.btnclick2", "wait 1.5", "call HomeController.btnclick5", "wait 1.5");
		Assert.Equal("home", Engine.activeScene);
		GlobalVariables.classroom_mode = false;
		// Classroom mode is off now, but playtest mode still keeps btnclick5 shut. The card-screen
		// lock stays set throughout.
		GlobalVariables.playtest_mode = true;
		run.does("call HomeController.btnclick5", "wait 1.5");
		Assert.Equal("home", Engine.activeScene);
	}

	[Fact]
	public void switchBuildAsksHowManyPlay()
	{
		using Run run = home();
		// With the build target set to switch, the first menu button opens a player-count popup
		// instead of leaving at once. Choosing 2 stores the count and loads the multiplayer
		// character select.
		GlobalVariables.build_target = "switch";
		run.does("call HomeController.btnclick1", "wait 0.5");
		Assert.True(run.scene<HomeController>().popup_numplayers.activeSelf);
		run.does("call HomeController.clickNumPlayersButton 2", "wait 1.5");
		Assert.Equal("charselect_mp", Engine.activeScene);
		Assert.Equal(2, GlobalVariables.numplayers);
	}

	[Fact]
	public void panelsOpenAndCloseAndHoverDescribes()
	{
		using Run run = home();
		HomeController hc = run.scene<HomeController>();
		// Each row names the opening method, the closing method and the panel field. The field
		// name is also the assertion message, so a failure names the panel that stayed in the
		// wrong state.
		foreach (string[] panel in new[] { new[] { "btnclick3", "hideQuit", "fullquitpanel" }, new[] { "btnclick6", "hideCredits", "fullcreditspanel" }, new[] { "btnclick7", "hideSettings", "fullsettingspanel" }, new[] { "btnclick8", "hideHowToPlay", "howtoplaypanel" } })
		{
			run.does("call HomeController." + panel[0], "wait 0.5");
			Assert.True(Run.get<GameObject>(hc, panel[2]).activeSelf, panel[2]);
			run.does("call HomeController." + panel[1], "wait 1");
			Assert.False(Run.get<GameObject>(hc, panel[2]).activeSelf, panel[2]);
		}
		// Hovering button 7 shows entry 7 of the button description strings.
		run.does("call HomeController.mainmenu_button_hover 7", "wait 0.2");
		Assert.Equal(Run.get<string[]>(hc, "buttonstrings")[7], Run.get<Text>(hc, "desctext").text);
	}

	[Fact]
	public void graphicsChangeCountsDownAndConfirmKeepsCancelAndTimeoutRevert()
	{
		using Run run = home();
		run.does("call HomeController.btnclick7", "wait 0.5", "call HomeController.openGraphicsPanel");
		// Dropdown index 0 gives a 1280-wide screen at once. Two seconds after the change, the
		// yes/no canvas is up with its countdown showing 5.
		run.does("set HomeController.set_drp_resolution.value 0", "call HomeController.changeGraphicSetting", "wait 2");
		Assert.Equal(1280, Screen.width);
		Assert.True(run.scene<HomeController>().canvasyesno.activeSelf);
		Assert.Equal("5", run.scene<HomeController>().countdowntext.text);
		// Once confirmed, the resolution is still 1280 after nine seconds.
		run.does("call HomeController.confirmResChange", "wait 9");
		Assert.Equal(1280, Screen.width);
		// Index 2 followed by cancel goes back to the confirmed 1280.
		run.does("set HomeController.set_drp_resolution.value 2", "call HomeController.changeGraphicSetting", "wait 1", "call HomeController.cancelResChange", "wait 1");
		Assert.Equal(1280, Screen.width);
		// Index 3 gives 1920. After eight more seconds with no answer, the change reverts to the
		// confirmed 1280 and the yes/no canvas closes.
		run.does("set HomeController.set_drp_resolution.value 3", "call HomeController.changeGraphicSetting", "wait 1");
		Assert.Equal(1920, Screen.width);
		run.does("wait 8");
		Assert.Equal(1280, Screen.width);
		Assert.False(run.scene<HomeController>().canvasyesno.activeSelf);
	}

	[Fact]
	public void firstGraphicsChangeRevertsToTheSettingsInForce()
	{
		using Run run = new Run();
		run.newGame();
		// These settings are set before home loads, and the cancel below restores them rather than
		// the values just chosen. Stored mode 3 comes back as Windowed, vsync on as a vSyncCount
		// of 1, and stored antialiasing 2 as 4.
		GlobalVariables.localsettings.fullscreenmode = 3;
		GlobalVariables.localsettings.vsync = true;
		GlobalVariables.localsettings.antialiasing = 2;
		run.does("load home", "wait 1", "call HomeController.btnclick7", "wait 0.5", "call HomeController.openGraphicsPanel");
		run.does("set HomeController.set_drp_fullscreenmode.value 0", "set HomeController.set_tog_vsync.isOn false", "call HomeController.changeGraphicSetting", "wait 1", "call HomeController.cancelResChange");
		Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.Equal(4, QualitySettings.antiAliasing);
	}

	[Fact]
	public void audioVolumesReachMixerAndLabelsAndBufferApplies()
	{
		using Run run = home();
		run.does("call HomeController.btnclick7", "wait 0.5", "set HomeController.set_sld_volume.value 0.5", "call HomeController.changeVol");
		// The mixer value asserted is 40 × log10 of the slider value, so 0.5 gives about −12.04.
		// The label shows the slider value as a percentage.
		Run.get<AudioMixer>(run.scene<HomeController>(), "mastervol").GetFloat("mastervol", out float master);
		Assert.Equal(Mathf.Log10(0.5f) * 40f, master, 3);
		Assert.Equal("50%", run.scene<HomeController>().vol_label_master.text);
		// Buffer slider value 2 becomes a 320-sample DSP buffer, both in the engine's audio
		// configuration and in the stored settings.
		run.does("call HomeController.openBufferPanel", "set HomeController.set_sld_buffer.value 2", "call HomeController.applyBufferValues");
		Assert.Equal(320, AudioSettings.GetConfiguration().dspBufferSize);
		Assert.Equal(320, GlobalVariables.localsettings.aud_buffersize);
	}

	[Fact]
	public void mouseControlsSaveAndTheControlTestRunsUntilEscape()
	{
		using Run run = home();
		// Relative movement is toggled before saving, and after saving the stored movement mode is
		// 1.
		run.does("call HomeController.btnclick7", "wait 0.5", "call HomeController.openControlsPanel", "call HomeController.toggleRel");
		run.does("set HomeController.set_drp_mousecontrol.value 2", "set HomeController.set_sld_mousespeed.value 2.5", "call HomeController.saveCloseControlsPanel");
		Assert.Equal(2, GlobalVariables.localsettings.mousecontrolmode);
		Assert.Equal(2.5f, GlobalVariables.localsettings.sensitivity);
		Assert.Equal(1, GlobalVariables.localsettings.mouse_movementmode);
		Assert.False(run.scene<HomeController>().controltest_camera.activeSelf);
		// The control test camera is off until the test starts. The test pointer takes the saved
		// control mode, and moving the mouse to (200, 0) puts the pointer above local y 100.
		run.does("call HomeController.startControlTest", "wait 0.5", "mouse 200 0", "wait 0.5");
		Assert.Equal(2, run.scene<TestControlScript>().mousecontrolmode);
		Assert.True(run.scene<TestControlScript>().pointer.transform.localPosition.y > 100f);
		Assert.True(run.scene<HomeController>().controltest_camera.activeSelf);
		// Escape ends the control test and hides its camera.
		run.does("key Escape", "wait 0.2");
		Assert.False(run.scene<HomeController>().controltest_camera.activeSelf);
	}

	[Fact]
	public void keyboardTootingKeysSaveCancelAndFirstTimeNotice()
	{
		using Run run = new Run();
		run.newGame();
		// The first-time flag is cleared before home loads, and the keyboard popup is not shown on
		// this load.
		GlobalVariables.localsave.first_time_in_homescreen = false;
		run.does("load home");
		HomeController hc = run.scene<HomeController>();
		run.does("wait 1");
		Assert.False(Run.get<GameObject>(hc, "keyboardPopupPanel").activeSelf);
		// Opening the binding panel with true shows each key button, and each button's selected
		// state matches the saved key flag.
		run.does("call HomeController.btnclick7", "wait 0.5", "call HomeController.openControlsPanel", "call HomeController.openKeyboardBindingPanel true", "wait 0.5");
		bool before = GlobalVariables.localsettings.keyboard_tooting_keys[5];
		Assert.Equal(before, hc.keyboard_buttons[5].selected);
		// Toggling key 5 and then cancelling leaves the saved flag as it was. Toggling it again
		// and saving flips the flag.
		run.does("call HomeController.keyboard_buttons.5.toggleButton");
		run.does("call HomeController.cancelKeyboardBindings", "wait 0.5");
		Assert.Equal(before, GlobalVariables.localsettings.keyboard_tooting_keys[5]);
		run.does("call HomeController.openKeyboardBindingPanel true", "wait 0.5", "call HomeController.keyboard_buttons.5.toggleButton");
		run.does("call HomeController.saveKeyboardBindings", "wait 0.5");
		Assert.Equal(!before, GlobalVariables.localsettings.keyboard_tooting_keys[5]);

		// With the binding-message flag set and the settings file deleted, the next home load
		// shows the keyboard popup. Cancelling the popup hides it and writes the settings file
		// again.
		GlobalVariables.show_keyboard_binding_message = true;
		File.Delete(run.file("tchamp_settingsv100.dat"));
		run.does("load home", "wait 1");
		Assert.True(Run.get<GameObject>(run.scene<HomeController>(), "keyboardPopupPanel").activeSelf);
		run.does("call HomeController.keyboardFirstTimeCancel", "wait 0.5");
		Assert.False(Run.get<GameObject>(run.scene<HomeController>(), "keyboardPopupPanel").activeSelf);
		Assert.True(File.Exists(run.file("tchamp_settingsv100.dat")));
	}

	[Fact]
	public void accessibilityOptionsAreSavedWithTheSettings()
	{
		using Run run = home();
		run.does("call HomeController.btnclick7", "wait 0.5", "call HomeController.openAccessibilityPanel");
		// Turning the jumpscare toggle on saves jumpscare as false. The song-background option is
		// never touched and stays false.
		run.does("set HomeController.set_tog_accessb_flashing.isOn true", "set HomeController.set_tog_accessb_hatches.isOn true", "set HomeController.set_tog_accessb_jumpscare.isOn true");
		run.does("call HomeController.closeAccessibilityPanel", "wait 0.5", "call HomeController.hideSettings", "wait 1");
		SavedSettings saved = SaverLoader.tryToLoadSettings(false);
		Assert.True(saved.acc_reduceflashing);
		Assert.True(saved.acc_unlockhatches);
		Assert.False(saved.jumpscare);
		Assert.False(saved.acc_disablesongbgs);
	}

	[Fact]
	public void latencyTapsConfirmResetAndCancel()
	{
		using Run run = home();
		// After 0.6 s on the latency panel, a single beat tap gives a nonzero average.
		run.does("call HomeController.btnclick7", "wait 0.5", "call HomeController.openLatencyPanel", "wait 0.6", "call LatencyController.clickBeatButton");
		int tapped = run.scene<LatencyController>().avg_latency;
		Assert.NotEqual(0, tapped);
		// Radio button 1 is stored as scroll mode 1 when the panel is confirmed, together with the
		// tapped latency.
		run.does("call RadioButtonGroup.checkButton 1", "call LatencyController.clickConfirm", "wait 0.5");
		Assert.Equal(tapped, GlobalVariables.localsettings.latencyadjust);
		Assert.Equal(1, GlobalVariables.localsettings.scroll_mode);
		// Moving the slider and cancelling keeps the latency stored before.
		run.does("call HomeController.openLatencyPanel", "set LatencyController.slider_latency.value 80", "call LatencyController.adjustSlider", "call LatencyController.clickCancel", "wait 0.5");
		Assert.Equal(tapped, GlobalVariables.localsettings.latencyadjust);
		// Reset followed by confirm sets both latency and scroll mode back to 0.
		run.does("call HomeController.openLatencyPanel", "call LatencyController.clickReset", "call LatencyController.clickConfirm", "wait 0.5");
		Assert.Equal(0, GlobalVariables.localsettings.latencyadjust);
		Assert.Equal(0, GlobalVariables.localsettings.scroll_mode);
		// With the stored adjust set to 100 by command and the beat timer forced to 0.6, one tap
		// averages to exactly 100.
		run.does("set GlobalVariables.localsettings.latencyadjust 100", "call HomeController.openLatencyPanel", "set LatencyController.beat_timer 0.6", "call LatencyController.clickBeatButton");
		Assert.Equal(100, run.scene<LatencyController>().avg_latency);
	}

	[Fact]
	public void closingSettingsSavesThemWithVolumeAndBaboonAchievements()
	{
		using Run run = home();
		// A volume of 0.5 is written on closing the settings and earns no achievement.
		run.does("call HomeController.btnclick7", "wait 0.5", "set HomeController.set_sld_volume.value 0.5", "call HomeController.hideSettings", "wait 1");
		Assert.Equal(0.5f, SaverLoader.tryToLoadSettings(false).maxvolume);
		Assert.False(Run.achieved("VOLUME"));
		Assert.False(Run.achieved("CHOOSE_BABOON"));
		// A volume of 0.01, with baboon quantity 2 and preference 3, saves quantity 2 and earns
		// both VOLUME and CHOOSE_BABOON.
		run.does("call HomeController.btnclick7", "wait 0.5", "set HomeController.set_sld_volume.value 0.01", "set HomeController.set_drp_baboon_qty.value 2", "set HomeController.set_drp_baboon_pref.value 3", "call HomeController.hideSettings", "wait 1");
		Assert.Equal(2, SaverLoader.tryToLoadSettings(false).baboonqty);
		Assert.True(Run.achieved("VOLUME"));
		Assert.True(Run.achieved("CHOOSE_BABOON"));
	}

	[Fact]
	public void howToPagesCreditsPagesAndFirstTimePopup()
	{
		using Run run = home();
		HomeController hc = run.scene<HomeController>();
		// A fresh save shows the first-time popup. Hiding it writes the first-time flag as false
		// into slot 0 on disk.
		Assert.True(hc.firsttime_obj.activeSelf);
		run.does("call HomeController.hideFirstTimePopUp", "wait 0.5");
		Assert.False(hc.firsttime_obj.activeSelf);
		Assert.False(SaverLoader.tempLoad(0).first_time_in_homescreen);
		// The fifth how-to page does not earn SCHOLAR, and the sixth does.
		run.does("call HomeController.btnclick8", "wait 0.5", "call HomeController.clickhtbtn5", "wait 0.5");
		Assert.False(Run.achieved("SCHOLAR"));
		run.does("call HomeController.clickhtbtn6", "wait 0.5");
		Assert.True(Run.achieved("SCHOLAR"));
		// Stepping the extended credits forward hides page 0 and shows page 1.
		run.does("call HomeController.hideHowToPlay", "wait 0.5", "call HomeController.btnclick6", "wait 0.5", "call HomeController.clickOpenExtendedCreditsPage", "wait 0.5", "call HomeController.clickCreditsNext", "wait 0.5");
		Assert.False(hc.credits_pages[0].activeSelf);
		Assert.True(hc.credits_pages[1].activeSelf);
	}
}
