/*
 * Tests for the tootvessel scene. Each test starts a new game, sets save progress in globals,
 * loads the scene and checks component state, private fields read by name, and what slot 0 holds
 * on disk through SaverLoader.tempLoad. The vessel helper marks the first n tracks with an S rank
 * and can set the champion flag. Tests that don't use vessel set progress on their own before
 * loading. Every Run is disposed through using, including the one the helper returns.
 */
using UnityEngine;
using Xunit;

public class TootVesselTests
{
	/// <summary>
	/// The caller owns the returned Run and must dispose it. For example, vessel(2) sets the rank
	/// field of tracks 0 and 1 to "S".
	/// </summary>
	static Run vessel(int sranks, bool champ = false)
	{
		Run run = new Run();
		run.newGame();
		GlobalVariables.localsave.progression_trombone_champ = champ;
		for (int i = 0; i < sranks; i++) GlobalVariables.localsave.data_trackscores[i][1] = "S";
		run.does("load tootvessel", "wait 1");
		return run;
	}

	/// <summary>
	/// Reads the private latchstates array of the scene's LatchController, one flag for each of the
	/// five latches.
	/// </summary>
	static bool[] latches(Run run) { return Run.get<bool[]>(run.scene<LatchController>(), "latchstates"); }

	[Fact]
	public void tootButtonSoundsWhileHeld()
	{
		using Run run = vessel(0);
		Assert.False(run.scene<TootVesselPostGameScript>().gameObject.activeSelf);
		Assert.Equal(0, GlobalVariables.localsave.progression_postgame_story_index);
		// Entering the scene for the first time writes the normal seen flag to slot 0 but not the
		// bass one.
		Assert.True(SaverLoader.tempLoad(0).baboons_tootvessel_seen);
		Assert.False(SaverLoader.tempLoad(0).baboons_bass_tootvessel_seen);
		run.does("call TootSceneButton.OnPointerDown", "wait 2");
		Assert.True(run.scene<TootVesselSceneScript>().tootsound.isPlaying);
		run.does("call TootSceneButton.OnPointerUp", "wait 0.1");
		Assert.False(run.scene<TootVesselSceneScript>().tootsound.isPlaying);
		run.does("key Escape", "wait 1");
		Assert.Equal("home", Engine.activeScene);
	}

	[Fact]
	public void latchesOpenOneForEachSRankAndTheFifthUnlocksTheHatch()
	{
		using Run run = vessel(2);
		// The latch panel stays hidden until the hatch is clicked.
		Assert.False(run.scene<LatchController>().gameObject.activeSelf);
		run.does("call TootVesselSceneScript.clickHatch", "wait 0.5");
		Assert.True(run.scene<LatchController>().gameObject.activeSelf);
		run.does("call LatchController.clickLatch4", "call LatchController.clickLatch0", "call LatchController.clickLatch1", "call LatchController.clickLatch2", "wait 0.5");
		// With two S ranks, only latches 0 and 1 end up open; the clicks on latches 4 and 2 leave
		// them shut.
		Assert.Equal(new[] { true, true, false, false, false }, latches(run));

		GlobalVariables.localsave.data_trackscores[2][1] = "S";
		GlobalVariables.localsave.data_trackscores[3][1] = "S";
		// With four S ranks and a fresh load, clicking all five latches in order is expected to
		// open every one.
		run.does("load tootvessel", "wait 1", "call TootVesselSceneScript.clickHatch", "wait 0.5");
		run.does("call LatchController.clickLatch0", "call LatchController.clickLatch1", "call LatchController.clickLatch2", "call LatchController.clickLatch3", "call LatchController.clickLatch4", "wait 3");
		Assert.Equal(new[] { true, true, true, true, true }, latches(run));
		// Opening all five latches saves the unlock flag to slot 0 and closes the panel, and later
		// hatch clicks no longer show it.
		Assert.True(SaverLoader.tempLoad(0).baboons_latch_unlocked);
		Assert.False(run.scene<LatchController>().gameObject.activeSelf);
		run.does("call TootVesselSceneScript.clickHatch", "wait 0.5");
		Assert.False(run.scene<LatchController>().gameObject.activeSelf);
	}

	[Fact]
	public void unlockHatchesOptionCountsTracksPlayedInsteadOfSRanks()
	{
		using Run run = new Run();
		run.newGame();
		GlobalVariables.localsettings.acc_unlockhatches = true;
		// With the option on, eight tracks played and no S ranks still open latches 0 and 1.
		GlobalVariables.localsave.tracks_played = 8;
		run.does("load tootvessel", "wait 1", "call TootVesselSceneScript.clickHatch", "wait 0.5");
		run.does("call LatchController.clickLatch0", "call LatchController.clickLatch1", "call LatchController.clickLatch2", "wait 0.5");
		Assert.Equal(new[] { true, true, false, false, false }, latches(run));
	}

	[Fact]
	public void postGameOrbRoomTalksAndContinueSteps()
	{
		using Run run = vessel(0, true);
		TootVesselPostGameScript room = run.scene<TootVesselPostGameScript>();
		// As champion, loading moves the story index from 0 to 1 and starts the orb_room phase.
		Assert.Equal(1, GlobalVariables.localsave.progression_postgame_story_index);
		Assert.Equal("orb_room", Run.get<string>(room, "scene_phase"));
		run.does("wait 12");
		Assert.Equal("Hark! The Champ doth return'eth! And with timing most fortuitous... ", room.diagsub.text);
		run.does("call TootVesselPostGameScript.click_btn_cont_diag", "wait 3");
		Assert.Equal("An orb has appeared where once the Tootvessel sat. ", room.diagsub.text);
	}

	[Fact]
	public void postGameOrbReactsToClicksAndAFloorCardRaisesItsBoulder()
	{
		using Run run = new Run();
		run.newGame();
		GlobalVariables.localsave.progression_trombone_champ = true;
		GlobalVariables.localsave.progression_postgame_story_index = 1;
		run.does("load tootvessel", "wait 1", "call TootVesselPostGameScript.clickOrb");
		TootVesselPostGameScript room = run.scene<TootVesselPostGameScript>();
		Assert.True(Run.get<AudioSource[]>(room, "sfx")[6].isPlaying);
		// Without a gold copy of card 0, the floor card leaves background element 2 inactive.
		run.does("wait 0.5", "call TootVesselPostGameScript.clickFloorCardButton 0", "wait 1", "call PostGameGridCard.onClickGridCard", "wait 0.5");
		Assert.False(room.bgelements_initial[2].activeSelf);
		// After card 0 is marked gold and the scene is reloaded, the same clicks turn element 2 on
		// and leave element 3 off.
		GlobalVariables.localsave.cardcollectionstatus_gold[0] = 1;
		run.does("load tootvessel", "wait 1", "call TootVesselPostGameScript.clickFloorCardButton 0", "wait 1", "call PostGameGridCard.onClickGridCard", "wait 0.5");
		room = run.scene<TootVesselPostGameScript>();
		Assert.True(room.bgelements_initial[2].activeSelf);
		Assert.False(room.bgelements_initial[3].activeSelf);
	}

	[Fact]
	public void postGameBabyRoomAndLeavingSavesAndGoesHome()
	{
		using Run run = new Run();
		run.newGame();
		GlobalVariables.localsave.progression_trombone_champ = true;
		GlobalVariables.localsave.progression_postgame_story_index = 5;
		run.does("load tootvessel", "wait 1");
		TootVesselPostGameScript room = run.scene<TootVesselPostGameScript>();
		Assert.Equal("baby_room", Run.get<string>(room, "scene_phase"));
		Assert.True(room.bgelements_initial[8].activeSelf);
		// Story index 5 opens baby_room and raises the index in memory to 6 on load.
		Assert.Equal(6, GlobalVariables.localsave.progression_postgame_story_index);
		run.does("key Escape", "wait 1");
		// Escape writes the new index to slot 0 at once, but the scene changes only after the
		// extra wait.
		Assert.Equal(6, SaverLoader.tempLoad(0).progression_postgame_story_index);
		Assert.Equal("tootvessel", Engine.activeScene);
		run.does("wait 2.5");
		Assert.Equal("home", Engine.activeScene);
		// Assert.Single with a value requires exactly one matching log line, so home is loaded
		// only once.
		Assert.Single(run.log, "[scene] home");
	}
}
