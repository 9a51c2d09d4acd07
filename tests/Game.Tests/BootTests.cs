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
		run.does("wait 12.1");
		Assert.True(File.Exists(run.file("tchamp_settingsv100.dat")));
		Assert.Equal(50, GlobalVariables.data_tracktitles.Length);
		Assert.Equal("warmup", GlobalVariables.data_tracktitles[0][2]);
		Assert.Equal("saveslot", Engine.activeScene);
	}
}
