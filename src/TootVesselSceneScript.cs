/*
 * Drives a scene where a held button loops a toot sound. On waking it shows postgame once the
 * trombone-champ flag is set, then records in the save which vessel was seen, bass or not by
 * GlobalVariables.tootscene, and saves. Escape goes home unless postgame shows. Unlocking the
 * latch is saved before the hatch is turned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TootVesselSceneScript : MonoBehaviour
{
	public AudioSource tootsound;

	public LatchController latchcontroller;

	public GameObject hatch;

	public GameObject postgame;

	private void Awake()
	{
		postgame.SetActive(GlobalVariables.localsave.progression_trombone_champ);
		if (GlobalVariables.tootscene == "bass")
		{
			GlobalVariables.localsave.baboons_bass_tootvessel_seen = true;
		}
		else
		{
			GlobalVariables.localsave.baboons_tootvessel_seen = true;
		}
		SaverLoader.updateSavedGame();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !postgame.activeSelf)
		{
			LeanTween.cancelAll();
			SceneManager.LoadScene("home");
		}
	}

	public void tootBtnDown()
	{
		tootsound.loop = true;
		tootsound.Play();
	}

	public void tootBtnUp()
	{
		tootsound.Stop();
	}

	public void clickHatch()
	{
		if (!GlobalVariables.localsave.baboons_latch_unlocked)
		{
			latchcontroller.showHatchCanvas();
		}
	}

	public void unlockHatch()
	{
		GlobalVariables.localsave.baboons_latch_unlocked = true;
		SaverLoader.updateSavedGame();
		// After 1.25 s the hatch turns to 100 degrees about Z over 1 s, with a bounce at the end.
		LeanTween.rotateZ(hatch, 100f, 1f).setDelay(1.25f).setEaseOutBounce();
	}
}
