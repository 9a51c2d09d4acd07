/*
 * Tests for the title screen and the opening story, each driven by a Run's scripted steps and
 * checked against the active scene, a popup's active flag, the quit request and the texts on
 * screen. The story test builds its own slides before stepping through them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleAndStoryTests
{
	[Fact]
	public void titlePlayGoesHomeAfterItsAnimation()
	{
		using Run run = new Run();
		run.does("load titlescreen", "wait 2.5", "call TitleScreenController.clickPlay", "wait 2");
		// Two seconds after the click the title is still showing; a further second later the scene
		// is home, so the switch waits on an animation.
		Assert.Equal("titlescreen", Engine.activeScene);
		run.does("wait 1");
		Assert.Equal("home", Engine.activeScene);
	}

	[Fact]
	public void versionPopupTogglesAndQuitEndsTheRun()
	{
		using Run run = new Run();
		run.does("load titlescreen", "wait 2.5", "call TitleScreenController.showVersionInfo", "wait 0.5");
		Assert.True(run.scene<TitleScreenController>().version_popup.activeSelf);
		// A second call to the same method hides the popup again.
		run.does("call TitleScreenController.showVersionInfo", "wait 0.5");
		Assert.False(run.scene<TitleScreenController>().version_popup.activeSelf);
		run.does("call TitleScreenController.clickQuit", "wait 3");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void storySlidesAdvanceAndStartGoesHome()
	{
		using Run run = new Run();
		run.does("load first_time_story");
		GameObject slides = run.scene<TextSlidesController>().textslides_obj;
		// Three slides with texts "slide 0" to "slide 2" are placed under textslides_obj so that
		// advancing has frames to show.
		for (int i = 0; i < 3; i++)
		{
			GameObject slide = new GameObject("slide" + i);
			slide.transform.SetParent(slides.transform);
			slide.AddComponent<Text>().text = "slide " + i;
		}
		run.does("wait 0.5", "call TextSlidesController.advanceStoryFrame", "wait 1");
		// Filtering on the "slide" prefix ignores the scene's other texts; after one advance only
		// the first slide's text is listed.
		Assert.Equal(new[] { "slide 0" }, run.texts().FindAll(t => t.StartsWith("slide")).ToArray());
		run.does("call TextSlidesController.advanceStoryFrame", "wait 1");
		Assert.Equal(new[] { "slide 1" }, run.texts().FindAll(t => t.StartsWith("slide")).ToArray());
		run.does("call IntroController.clickStart", "wait 1");
		Assert.Equal("home", Engine.activeScene);
	}
}
