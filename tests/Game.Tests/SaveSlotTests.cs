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
		File.Delete(run.file("tchamp_savev100_0_BACKUP.dat"));

		run.start();
		run.does("wait 12.1", "call SaveSlotController.clickBtn1", "wait 2");
		Assert.True(File.Exists(run.file("tchamp_savev100_0_BACKUP.dat")));
		Assert.Equal("titlescreen", Engine.activeScene);
	}
}
