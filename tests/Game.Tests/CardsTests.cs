/*
 * Drives the cards scene, and the lock it leads to, through Run commands and checks both the
 * in-memory save (GlobalVariables.localsave) and slot 0 as read back by SaverLoader.tempLoad(0).
 * Covered are the secret knocks, buying sacks singly and in bulk, turding, building and
 * engoldenating cards, each stage of the demon trades and its chest, the lock's two keys and the
 * mute button. The cards helper shapes the save before the scene loads, and summonDemon opens the
 * demon's dialogue for the trade tests.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CardsTests
{
	/// <summary>
	/// Setup runs after newGame and before updateSavedGame, so its changes are in memory and in the
	/// saved slot before the scene loads; first_time_in_cards is cleared so the scene starts
	/// without its first-time state.
	/// </summary>
	static Run cards(Action<SavedCardCollection> setup)
	{
		Run run = new Run();
		run.newGame();
		GlobalVariables.localsave.first_time_in_cards = false;
		setup(GlobalVariables.localsave);
		SaverLoader.updateSavedGame();
		run.does("load cards", "wait 3");
		return run;
	}

	static void summonDemon(Run run)
	{
		// Clicks summon at most 12 times and stops once demoncanvas shows; if it never shows, the
		// caller's later checks fail rather than this loop.
		for (int i = 0; i < 12 && !run.scene<CardSceneController>().demoncanvas.activeSelf; i++) run.does("call CardSceneController.clickSummonDemon");
		run.does("wait 2.5");
	}

	[Fact]
	public void secretKnocksOnMustardAndMozartOpenTheHiddenScenes()
	{
		using Run run = cards(s => { s.cardcollectionstatus[22] = 1; s.cardcollectionstatus[45] = 1; });
		run.does("call CardSceneController.clickCard 22", "wait 0.5");
		Assert.Equal(22, run.scene<CardSceneController>().zoomedcard);
		// Ten knocks on the secret button of the zoomed card; mustard, card 22, is expected to
		// open the bass tootvessel scene and mark it seen in the save.
		for (int i = 0; i < 10; i++) run.does("call CardSceneController.clickSecretButton");
		run.does("wait 5");
		Assert.Equal("tootvessel", Engine.activeScene);
		Assert.Equal("bass", GlobalVariables.tootscene);
		Assert.True(SaverLoader.tempLoad(0).baboons_bass_tootvessel_seen);
		run.does("load cards", "wait 3", "call CardSceneController.clickCard 45", "wait 0.5");
		// The same ten knocks on Mozart, card 45, lead to the lock scene instead.
		for (int i = 0; i < 10; i++) run.does("call CardSceneController.clickSecretButton");
		run.does("wait 5");
		Assert.Equal("lock", Engine.activeScene);
	}

	[Fact]
	public void aSackCostsTootsAndDrawsFourSavedCardsAndTooFewTootsRefuse()
	{
		using Run run = cards(s => s.currency_toots = 600);
		run.does("call CardSceneController.buyPack", "wait 0.5", "call CardSceneController.clickConfirmationOK", "wait 2");
		// Five clicks on the sack are expected to give its four cards, counted by summing the
		// collection statuses in memory and on disk.
		for (int i = 0; i < 5; i++) run.does("call CardSceneController.clickTheSack");
		run.does("wait 1");
		Assert.Equal(4, GlobalVariables.localsave.cardcollectionstatus.Sum());
		SavedCardCollection saved = SaverLoader.tempLoad(0);
		Assert.Equal(4, saved.cardcollectionstatus.Sum());
		Assert.Equal(101, saved.currency_toots);
		for (int i = 0; i < 4; i++) run.does("call CardSceneController.clickOpeningCard " + i);
		run.does("wait 0.5", "call CardSceneController.clickedContinue", "wait 1", "call CardSceneController.buyPack", "wait 0.5");
		Assert.Contains("You don't have enough toots to buy a sack.\nPlay the main game to earn toots!", run.texts());
		// The refused purchase leaves the sack canvas hidden.
		Assert.False(Run.get<GameObject>(run.scene<CardSceneController>(), "sackcanvas").activeSelf);
	}

	[Fact]
	public void severalSacksBoughtFastDrawFourCardsEach()
	{
		using Run run = cards(s => s.currency_toots = 499 * 3);
		// Two plus clicks take the multi-purchase count to three before confirming.
		run.does("call CardSceneController.buyPack", "wait 0.5", "call CardSceneController.clickMultiPurchasePlus", "call CardSceneController.clickMultiPurchasePlus", "call CardSceneController.clickMultiPurchaseOK true", "wait 2");
		for (int i = 0; i < 5; i++) run.does("call CardSceneController.clickTheSack");
		for (int sack = 0; sack < 3; sack++)
		{
			run.does("wait 2.5");
			// Each sack's first four card numbers must be fully opaque 2.5 seconds into its
			// opening.
			Assert.All(run.scene<CardSceneController>().opcnums.Take(4), number => Assert.Equal(1f, number.color.a));
			run.does("wait 0.5", "call CardSceneController.clickedContinue");
		}
		run.does("wait 3");
		Assert.Equal(12, SaverLoader.tempLoad(0).cardcollectionstatus.Sum());
		Assert.Equal(0, SaverLoader.tempLoad(0).currency_toots);
		Assert.Equal(1, run.scene<CardSceneController>().screenstate);
	}

	[Fact]
	public void turdingDuplicatesBuildingAndEngoldenatingAreSaved()
	{
		using Run run = cards(s => { s.cardcollectionstatus[5] = 3; s.cardcollectionstatus[9] = 12; s.progression_trombone_champ = true; });
		run.does("call CardSceneController.clickCard 5", "wait 0.5", "call CardSceneController.clickTurdButton", "call CardSceneController.clickConfirmationOkSecond", "wait 4");
		SavedCardCollection saved = SaverLoader.tempLoad(0);
		Assert.Equal(1, saved.cardcollectionstatus[5]);
		// Turding card 5 down to one copy pays an amount only bounded here, from 200 to 398 turds.
		Assert.InRange(saved.currency_turds, 200, 398);
		// Set in memory only, just before the scene reloads; building card 7 is expected to spend
		// exactly these 399 turds.
		GlobalVariables.localsave.currency_turds = 399;
		run.does("load cards", "wait 3", "call CardSceneController.clickCard 7", "wait 0.5", "call CardSceneController.clickBuyCard", "call CardSceneController.clickConfirmationOK", "wait 8");
		saved = SaverLoader.tempLoad(0);
		Assert.Equal(1, saved.cardcollectionstatus[7]);
		Assert.Equal(0, saved.currency_turds);
		run.does("call CardSceneController.clickCloseButton", "wait 0.5", "call CardSceneController.clickCard 9", "wait 0.5");
		Assert.True(Run.get<GameObject>(run.scene<CardSceneController>(), "btn_engoldenate").activeSelf);
		run.does("call CardSceneController.clickGoldCard", "call CardSceneController.clickConfirmationOK", "wait 6");
		saved = SaverLoader.tempLoad(0);
		// Engoldenating takes ten of card 9's twelve copies, leaving 2 plain and 1 gold.
		Assert.Equal(1, saved.cardcollectionstatus_gold[9]);
		Assert.Equal(2, saved.cardcollectionstatus[9]);
	}

	[Fact]
	public void turdingTheLastMozartCardEarnsItsAchievement()
	{
		using Run run = cards(s => { s.cardcollectionstatus[46] = 1; s.cardcollectionstatus[45] = 1; });
		run.does("call CardSceneController.clickCard 46", "wait 0.5", "call CardSceneController.clickTurdButton", "call CardSceneController.clickConfirmationOK", "wait 4");
		// Turding card 46 while card 45 is still held earns nothing; only the last Mozart card
		// earns TURD_MOZART.
		Assert.False(Run.achieved("TURD_MOZART"));
		run.does("call CardSceneController.clickCloseButton", "wait 0.5", "call CardSceneController.clickCard 45", "wait 0.5", "call CardSceneController.clickTurdButton", "call CardSceneController.clickConfirmationOK", "wait 3");
		Assert.True(Run.achieved("TURD_MOZART"));
	}

	[Fact]
	public void demonTradesTheThreeAskedCardsForProgression()
	{
		// The asked cards are copied before the trade because the trade replaces demonask, which
		// the Intersect check below relies on.
		int[] ask = null;
		using Run run = cards(s => { ask = (int[])s.demonask.Clone(); foreach (int c in ask) s.cardcollectionstatus[c] = 1; });
		summonDemon(run);
		Assert.True(GlobalVariables.localsave.progression_demon_met);
		Assert.True(Run.achieved("CARD_FRIEND"));
		Assert.Equal("Well, well. A mortal with a trombone.", run.scene<DemonDialogue>().diagtext.text);
		// Two continues step through the first meeting's lines before Yes accepts the trade.
		run.does("call DemonDialogue.clickContinue", "call DemonDialogue.clickContinue", "call DemonDialogue.clickYes", "wait 1");
		Assert.Equal(1, GlobalVariables.localsave.progression_demon_sets);
		// The demon's animator records what plays on each layer; a completed trade shows FaceHappy
		// on layer 1.
		Assert.Equal("FaceHappy", Run.get<Animator>(run.scene<DemonController>(), "danims").playing[1]);
		SavedCardCollection saved = SaverLoader.tempLoad(0);
		Assert.Equal(1, saved.progression_demon_sets);
		// Traded cards are marked -1 in the save rather than returned to 0.
		Assert.All(ask, c => Assert.Equal(-1, saved.cardcollectionstatus[c]));
		Assert.Empty(saved.demonask.Intersect(ask));
		run.does("call DemonDialogue.clickContinue", "wait 1");
		Assert.False(run.scene<CardSceneController>().demoncanvas.activeSelf);
		// A first-set trade must not open the chest screen, which only the final trade opens.
		Assert.False(run.scene<ChestOpening>().screenopen);
	}

	[Fact]
	public void demonRefusesWithoutTheCardsAndTellsItsLoreAtTwoSets()
	{
		using Run run = cards(s => { s.progression_demon_met = true; s.progression_demon_sets = 1; foreach (int c in s.demonask) s.cardcollectionstatus[c] = 2; s.cardcollectionstatus[s.demonask[0]] = 0; });
		summonDemon(run);
		run.does("call DemonDialogue.clickYes", "wait 0.5");
		Assert.Equal("Liar! You do not have them. Come back when you do.", run.scene<DemonDialogue>().diagtext.text);
		Assert.Equal("IdleSad", Run.get<Animator>(run.scene<DemonController>(), "danims").playing[0]);
		Assert.Equal(1, GlobalVariables.localsave.progression_demon_sets);
		run.does("call DemonDialogue.clickContinue", "wait 1");
		Assert.False(run.scene<ChestOpening>().screenopen);
		// Set in memory only; the reload that follows starts from it, so the second trade succeeds
		// and brings the count to 2.
		GlobalVariables.localsave.cardcollectionstatus[GlobalVariables.localsave.demonask[0]] = 1;
		run.does("load cards", "wait 3");
		summonDemon(run);
		run.does("call DemonDialogue.clickYes", "wait 0.5", "call DemonDialogue.clickContinue", "wait 1");
		Assert.Equal(2, GlobalVariables.localsave.progression_demon_sets);
		Assert.True(SaverLoader.tempLoad(0).lore_dump_demon);
		run.does("load cards", "wait 3");
		summonDemon(run);
		// The lore is told once: after two sets the greeting opens with it and the save clears
		// lore_dump_demon.
		Assert.StartsWith("You have traded twice.", run.scene<DemonDialogue>().diagtext.text);
		Assert.False(SaverLoader.tempLoad(0).lore_dump_demon);
	}

	[Fact]
	public void finalTradeOfAllFiftySummonsOpensTheChestAndTheDemonTalksAfter()
	{
		using Run run = cards(s => { s.progression_demon_met = true; s.progression_demon_sets = 6; for (int i = 0; i < 50; i++) s.cardcollectionstatus[i] = 1; s.cardcollectionstatus[3] = 2; });
		summonDemon(run);
		// 17 seconds cover the final trade and the chest opening it triggers.
		run.does("call DemonDialogue.clickContinue", "call DemonDialogue.clickYes", "wait 17");
		SavedCardCollection saved = SaverLoader.tempLoad(0);
		Assert.Equal(7, saved.progression_demon_sets);
		Assert.True(saved.lore_dump_demon);
		Assert.Equal(1, saved.cardcollectionstatus[3]);
		Assert.Equal(-1, saved.cardcollectionstatus[4]);
		// After the final trade no grid card keeps its pentagram marker shown.
		Assert.DoesNotContain(Run.get<GridCardScript[]>(run.scene<CardSceneController>(), "allgridcardscripts"), card => card.penta.activeSelf);
		Assert.True(run.scene<ChestOpening>().screenopen);
		Assert.Equal("UNLOCKED: trombone #8!", run.scene<ChestOpening>().unlocktext.text);
		run.does("call ChestOpening.clickCloseChest", "wait 0.5");
		Assert.False(run.scene<ChestOpening>().screenopen);
		// Later summons give the closing line once, then a fixed line after it.
		run.does("call DemonDialogue.clickContinue", "load cards", "wait 3");
		summonDemon(run);
		Assert.Equal("The summoning is done. Go, and become the champion.", run.scene<DemonDialogue>().diagtext.text);
		run.does("call DemonDialogue.clickContinue", "load cards", "wait 3");
		summonDemon(run);
		Assert.Equal("I have all I need. For now.", run.scene<DemonDialogue>().diagtext.text);
	}

	[Fact]
	public void theLockOpensWithBothKeysAfterFourAwakeningsEachAndCloseGoesBack()
	{
		using Run run = new Run();
		run.newGame();
		GlobalVariables.localsave.progression_bass_awakenings = 4;
		GlobalVariables.localsave.progression_treble_awakenings = 3;
		// With bass awakenings at 4 but treble at 3, the keys are expected not to open the lock,
		// so the scene stays on lock.
		run.does("load lock", "wait 3", "call LockController.clickKeyRight", "wait 3", "call LockController.clickKeyLeft", "wait 3");
		Assert.Equal("lock", Engine.activeScene);
		run.does("call LockController.closePanel", "wait 2");
		Assert.Equal("cards", Engine.activeScene);
		GlobalVariables.localsave.progression_treble_awakenings = 4;
		// With both at 4 the lock opens into character select, set up to play einefinal in
		// practice mode 1.
		run.does("load lock", "wait 3", "call LockController.clickKeyLeft", "wait 3", "call LockController.clickKeyRight", "wait 8");
		Assert.Equal("charselect", Engine.activeScene);
		Assert.Equal("einefinal", GlobalVariables.scene_destination);
		Assert.Equal(1f, GlobalVariables.practicemode);
		Assert.Equal("einefinal", GlobalVariables.chosen_track_data.trackref);
	}

	[Fact]
	public void muteButtonFlipsMenuMusic()
	{
		using Run run = cards(s => { });
		// Each click flips menu_music and stores the opposite in the save's mute_menu_music.
		run.does("call MuteBtn.clickMuteBtn");
		Assert.False(GlobalVariables.menu_music);
		Assert.True(GlobalVariables.localsave.mute_menu_music);
		run.does("call MuteBtn.clickMuteBtn");
		Assert.True(GlobalVariables.menu_music);
		Assert.False(GlobalVariables.localsave.mute_menu_music);
	}
}
