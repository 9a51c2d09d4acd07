/*
 * Tests of the save-slot screen, each driven by a Run that carries out scripted steps (waits,
 * calls on scene components, scene loads) in order and then checks files in the run's folder, the
 * active scene and the screen's texts. The first test makes a new save in slot 1 and then picks
 * that filled slot again after a restart. The second test writes progress into a save, reads it
 * back on the slot screen, then deletes it and starts the slot over.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveSlotTests
{
	[Fact]
	public void newSaveInEmptySlotThenLoadingItAgain()
	{
		using Run run = new Run();
		run.does("wait 12.1", "call SaveSlotController.clickBtn1", "wait 1", "call SaveSlotController.clickConfirmInPopUp", "wait 6");
		Assert.True(File.Exists(run.file("tchamp_savev100_0.dat")));
		Assert.Equal("first_time_story", Engine.activeScene);
		// Removing the backup here means the check after the restart can only pass if picking the
		// filled slot writes a new one.
		File.Delete(run.file("tchamp_savev100_0_BACKUP.dat"));

		// The steps below depend on the slot file written above still being there.
		run.start();
		run.does("wait 12.1", "call SaveSlotController.clickBtn1", "wait 2");
		Assert.True(File.Exists(run.file("tchamp_savev100_0_BACKUP.dat")));
		Assert.Equal("titlescreen", Engine.activeScene);
	}

	[Fact]
	public void slotShowsItsSaveAndDeleteEmptiesIt()
	{
		using Run run = new Run();
		run.does("wait 12.1", "call SaveSlotController.clickBtn2", "wait 1", "call SaveSlotController.clickConfirmInPopUp", "wait 6");
		GlobalVariables.localsave.tracks_played = 7;
		GlobalVariables.localsave.currency_toots = 1234;
		GlobalVariables.localsave.currency_turds = 56;
		// The test expects these two card statuses to show on the slot as "2 / 50".
		GlobalVariables.localsave.cardcollectionstatus[3] = 2;
		GlobalVariables.localsave.cardcollectionstatus[9] = -1;
		SaverLoader.updateSavedGame();
		run.does("load saveslot", "wait 1");
		Assert.Contains("7", run.texts());
		// The "n0" format uses the current culture's group separator, so 1234 is expected as
		// "1,234" under en-US and in another form elsewhere.
		Assert.Contains(1234.ToString("n0"), run.texts());
		Assert.Contains("56", run.texts());
		Assert.Contains("2 / 50", run.texts());

		run.does("call SaveSlotController.clickDel2", "wait 0.5", "call SaveSlotController.clickConfirmInPopUp", "wait 0.5");
		// Slot buttons count from 1 but file names count from 0, so clickDel2 removes the file
		// ending in _1.
		Assert.False(File.Exists(run.file("tchamp_savev100_1.dat")));
		Assert.DoesNotContain("2 / 50", run.texts());
		// Once emptied, slot 2 acts as a new save again and reaches first_time_story.
		run.does("call SaveSlotController.clickBtn2", "wait 0.5", "call SaveSlotController.clickConfirmInPopUp", "wait 6");
		Assert.Equal("first_time_story", Engine.activeScene);
	}
}
