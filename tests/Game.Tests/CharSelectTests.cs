/*
 * Drives the character-select screens through Run commands: the newer CharSelectController_new
 * screen, the older CharSelectController added onto the same scene, the trombone workshop and the
 * two-player charselect_mp screen. Each test checks the choices written to GlobalVariables and the
 * save, then the scene reached by OK, back or the keys. The charselect helper sets
 * scene_destination before loading, since that value decides where OK leads.
 */
using UnityEngine;
using Xunit;

public class CharSelectTests
{
	static Run charselect(string destination)
	{
		Run run = new Run();
		run.newGame();
		GlobalVariables.scene_destination = destination;
		run.does("load charselect", "wait 1");
		return run;
	}

	[Fact]
	public void choicesGoToGlobalsAndSaveAndOkGoesToLevelSelect()
	{
		using Run run = charselect("levelselect");
		// The 0.3-second waits let each choice settle before the next click.
		run.does("call CharSelectController_new.clickCharButton 3", "wait 0.3", "call CharSelectController_new.clickSfxButton 1", "wait 0.3", "call CharSelectController_new.clickVibeButton 1", "wait 0.3", "call CharSelectController_new.clickExtraButton 0", "wait 0.3");
		Assert.Equal(3, GlobalVariables.chosen_character);
		// The chosen character also goes to player 0's multiplayer slot and to the save.
		Assert.Equal(3, GlobalVariables.chosen_characters_mp[0]);
		Assert.Equal(3, GlobalVariables.localsave.chosen_character);
		Assert.Equal(1, GlobalVariables.chosen_soundset);
		Assert.Equal(1, GlobalVariables.localsave.chosen_soundset);
		Assert.Equal(1, GlobalVariables.chosen_vibe);
		// Extra button 0 is expected to turn on show_toot_rainbow.
		Assert.True(GlobalVariables.show_toot_rainbow);
		run.does("call CharSelectController_new.clickOk", "wait 1");
		Assert.Equal("levelselect", Engine.activeScene);
	}

	[Fact]
	public void lockedItemsRefuseUntilProgressionUnlocksThem()
	{
		using Run run = charselect("levelselect");
		run.does("call CharSelectController_new.clickTrombButton 1", "wait 0.3", "call CharSelectController_new.clickCharButton 8");
		// Clicking locked character 8 shows the locked overlay at alpha 0.3, compared to three
		// decimal places, before the wait.
		Assert.Equal(0.3f, Run.get<CanvasGroup>(run.scene<CharSelectController_new>(), "locked_color").alpha, 3);
		run.does("wait 0.3");
		Assert.Equal(0, GlobalVariables.chosen_trombone);
		Assert.Equal(0, GlobalVariables.chosen_character);
		// These two progression values together are expected to unlock trombone 1 and character 8
		// after a reload.
		GlobalVariables.localsave.progression_demon_sets = 1;
		GlobalVariables.localsave.progression_treble_awakenings = 1;
		run.does("load charselect", "wait 1", "call CharSelectController_new.clickTrombButton 1", "wait 0.3", "call CharSelectController_new.clickCharButton 8", "wait 0.3");
		Assert.Equal(1, GlobalVariables.chosen_trombone);
		Assert.Equal(8, GlobalVariables.chosen_character);
	}

	[Fact]
	public void okGoesToGameplayForFreeplayAndTheFinalAndBackOrEscapeGoHome()
	{
		using Run run = charselect("freeplay");
		// Return acts as OK; with destination freeplay it leads to gameplay.
		run.does("key Return", "wait 1");
		Assert.Equal("gameplay", Engine.activeScene);
		GlobalVariables.scene_destination = "einefinal";
		// The einefinal track data is loaded first so OK can go straight to gameplay for the
		// final.
		SaverLoader.loadTrackData("einefinal");
		run.does("load charselect", "wait 1", "call CharSelectController_new.clickOk", "wait 1");
		Assert.Equal("gameplay", Engine.activeScene);
		run.does("load charselect", "wait 1", "call CharSelectController_new.clickBack", "wait 1");
		Assert.Equal("home", Engine.activeScene);
		run.does("load charselect", "wait 1", "key Escape", "wait 1");
		Assert.Equal("home", Engine.activeScene);
	}

	[Fact]
	public void workshopSavesItsLookAndCancelRestoresIt()
	{
		using Run run = charselect("levelselect");
		TromboneCustomizer workshop = run.scene<TromboneCustomizer>();
		GameObject window = run.scene<CharSelectController_new>().tromb_workshop;
		// The set command writes the typed text into the workshop's name field.
		run.does("call CharSelectController_new.showTrombWorkshop", "wait 1", "set TromboneCustomizer.tromb_name_field.text Brassy");
		// Slider 0 at 40 becomes the saved red value of 40 and a material red of 0.4; Return saves
		// and closes the workshop.
		run.does("set TromboneCustomizer.color_sliders.0.value 40", "call TromboneCustomizer.updateColor1 0", "key Return", "wait 1");
		Assert.False(window.activeSelf);
		SavedCardCollection saved = SaverLoader.tempLoad(0);
		Assert.Equal("Brassy", saved.custom_tromb_name);
		Assert.Equal(40f, saved.chosen_custom_color_r);
		run.does("call CharSelectController_new.showTrombWorkshop", "wait 1");
		Assert.True(window.activeSelf);
		run.does("set TromboneCustomizer.color_sliders.0.value 90", "call TromboneCustomizer.updateColor1 0");
		Assert.Equal(0.9f, workshop.tromb_mats[0].color.r, 3);
		// Escape discards the unsaved 90, restoring red to 0.4 while the save keeps 40; a second
		// Escape leaves the scene for home.
		run.does("key Escape", "wait 1");
		Assert.False(window.activeSelf);
		Assert.Equal(0.4f, workshop.tromb_mats[0].color.r, 3);
		Assert.Equal(40f, SaverLoader.tempLoad(0).chosen_custom_color_r);
		run.does("key Escape", "wait 1");
		Assert.Equal("home", Engine.activeScene);
	}

	[Fact]
	public void olderSelectScreenSetsTheSameChoicesAndNavigates()
	{
		using Run run = charselect("levelselect");
		GlobalVariables.chosen_character = 2;
		// The older controller is added onto the loaded scene; clickChr0 is expected to leave the
		// preset character 2 unchanged, while clickChr1 gives 4.
		run.does("add CharSelectController", "wait 1", "call CharSelectController.clickChr0", "wait 0.3");
		Assert.Equal(2, GlobalVariables.chosen_character);
		run.does("call CharSelectController.clickChr1", "wait 0.3", "call CharSelectController.clickSfx1", "wait 0.3", "call CharSelectController.clickVibe2", "wait 0.3", "call CharSelectController.clickTmb1", "wait 0.3");
		Assert.Equal(4, GlobalVariables.chosen_character);
		Assert.Equal(1, GlobalVariables.chosen_soundset);
		Assert.Equal(1, GlobalVariables.chosen_vibe);
		Assert.Equal(0, GlobalVariables.chosen_trombone);
		run.does("call CharSelectController.clickOk", "wait 1");
		Assert.Equal("levelselect", Engine.activeScene);
		// Each load builds the scene afresh, so the older controller is added again.
		run.does("load charselect", "add CharSelectController", "wait 1", "call CharSelectController.clickBack", "wait 1");
		Assert.Equal("home", Engine.activeScene);
	}

	[Fact]
	public void multiplayerKeysFillEachPlayersChoicesThenEnterOrEscapeLeave()
	{
		using Run run = new Run();
		run.newGame();
		GlobalVariables.numplayers = 2;
		// RightArrow changes player 0's character; after P, the arrow keys are expected to act for
		// player 1, whose vibe becomes 1 while its character stays 0.
		run.does("load charselect_mp", "wait 1", "key RightArrow", "wait 0.3", "key P", "wait 0.3", "key DownArrow", "wait 0.3", "key RightArrow", "wait 0.3");
		Assert.NotEqual(0, GlobalVariables.chosen_characters_mp[0]);
		Assert.Equal(0, GlobalVariables.chosen_characters_mp[1]);
		Assert.Equal(1, GlobalVariables.chosen_vibe_mp[1]);
		// Three more DownArrow presses reach player 1's controls row, set to 1 by RightArrow.
		run.does("key DownArrow", "wait 0.3", "key DownArrow", "wait 0.3", "key DownArrow", "wait 0.3", "key RightArrow", "wait 0.3");
		Assert.Equal(1, GlobalVariables.chosen_controls_mp[1]);
		run.does("key Return", "wait 2");
		Assert.Equal("levelselect", Engine.activeScene);
		run.does("load charselect_mp", "wait 1", "key Escape", "wait 2");
		Assert.Equal("home", Engine.activeScene);
	}

	[Fact]
	public void multiplayerSelectStartsOnEachPlayersStoredChoice()
	{
		using Run run = new Run();
		run.newGame();
		GlobalVariables.localsave.progression_bass_awakenings = 3;
		// Bass awakenings at 3 are expected to unlock character 9 and trombone 8; the multiplayer
		// screen then starts from character 9, so one RightArrow is expected to land on 0.
		run.does("load charselect", "wait 1", "call CharSelectController_new.clickCharButton 9", "wait 0.3", "call CharSelectController_new.clickTrombButton 8", "wait 0.3", "load charselect_mp", "wait 1", "key RightArrow", "wait 0.3");
		Assert.Equal(0, GlobalVariables.chosen_characters_mp[0]);
	}
}
