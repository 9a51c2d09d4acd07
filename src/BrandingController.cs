/*
 * Runs the startup branding sequence and hands off to the next scene. Start loads settings, sets
 * mixer volumes from them, then takes one of three paths: a first-run popup on mac builds when no
 * settings existed before, an immediate scene load in devmode, or the animated intro after 0.75s.
 * The intro schedules savewarning, epwarning and killandload with Invoke, so their delays set the
 * whole timeline. The popup path shares first_time_clicktimer with Update as a click debounce, and
 * it calls doSollaNoAnim itself once closed.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BrandingController : MonoBehaviour
{
	[Header("Dev Mode")]
	public bool devmode;

	[Header("---")]
	public AudioMixer mastervol;

	/// <summary>
	/// Replaced in initMacSettingsPopup by the AudioSources on sfx_gameobject: index 0 plays on
	/// option clicks and index 1 on apply, so that object needs at least two.
	/// </summary>
	private AudioSource[] allsfx = new AudioSource[2];

	[SerializeField]
	private GameObject hwlogo;

	[SerializeField]
	private CanvasGroup[] hwlogo_cgs;

	private CanvasGroup hwlogocg;

	public CanvasGroup epwarningcg;

	public GameObject epwarningtxt1;

	public GameObject epwarningtxt2;

	public GameObject hwtext;

	private CanvasGroup hwtextcg;

	public SaveIconAnimator saveanim;

	[SerializeField]
	private GameObject sfx_gameobject;

	public GameObject first_time_mac_popup;

	public GameObject[] first_time_setup_objects = new GameObject[4];

	/// <summary>
	/// Slot 0 holds the choice from options 0/1 and slot 1 the choice from options 2/3; each is 0
	/// or 1.
	/// </summary>
	private int[] mac_selections = new int[2];

	public GameObject failed_to_load_error;

	private float first_time_clicktimer;

	public ExternalParameterFinder paramfinder;

	private void Start()
	{
		if (SteamManager.Initialized)
		{
			SteamFriends.GetPersonaName();
		}
		Application.runInBackground = true;
		hwlogocg = hwlogo.transform.GetComponent<CanvasGroup>();
		hwtextcg = hwtext.transform.GetComponent<CanvasGroup>();
		hwlogocg.alpha = 0f;
		hwtextcg.alpha = 0f;
		first_time_mac_popup.SetActive(value: false);
		// Read before tryToLoadSettings runs, so the mac check further down sees whether settings
		// were on disk before that call.
		bool settingsExisted = SaverLoader.doSettingsExist();
		if (SaverLoader.tryToLoadSettings(true) == null)
		{
			Debug.Log("For some reason, could not create new settings at first run...");
		}
		// Converts the stored volume to mixer decibels on a log scale: 1 gives 0, 0.5 gives about
		// -12.04, and 0 gives negative infinity from Log10.
		mastervol.SetFloat("mastervol", Mathf.Log10(GlobalVariables.localsettings.maxvolume) * 40f);
		// Same curve with a steeper slope and a +12 offset, so 1 gives 12 and 0.5 gives about
		// -6.06.
		mastervol.SetFloat("trombvol", Mathf.Log10(GlobalVariables.localsettings.maxvolume_tromb) * 60f + 12f);
		// Linear rather than logarithmic: 1 gives 0 and 0.5 gives -40.
		mastervol.SetFloat("airhornvol", (GlobalVariables.localsettings.maxvolume_airhorn - 1f) * 80f);
		SaverLoader.loadLevelData();
		paramfinder.searchForParams("tchamp_launchparameters.json");
		failed_to_load_error.SetActive(value: false);
		if (GlobalVariables.build_target == "mac" && !settingsExisted)
		{
			initMacSettingsPopup();
		}
		else if (devmode)
		{
			killandload();
		}
		else
		{
			Invoke("doSollaNoAnim", 0.75f);
		}
	}

	public void clickQuit()
	{
		SteamAPI.Shutdown();
		Application.Quit();
	}

	private void doSollaNoAnim()
	{
		// Child 0 of this object must carry the intro AudioSource.
		base.transform.GetChild(0).GetComponent<AudioSource>().PlayDelayed(0.05f);
		hwlogocg.alpha = 1f;
		hwlogo.transform.localScale = new Vector3(0.47f, 0.47f, 1f);
		LeanTween.scale(hwlogo, new Vector3(0.45f, 0.45f, 1f), 0.75f).setEaseOutQuart();
		hwlogo_cgs[1].alpha = 0.1f;
		// Brief flash: the overlay rises from 0.1 to 0.35 in 0.15s, then falls to 0.05 over 0.8s.
		// The chain ends at 0.95s, before the 1s fade to zero starts.
		LeanTween.alphaCanvas(hwlogo_cgs[1], 0.35f, 0.15f).setEaseOutQuad().setOnComplete(() =>
		{
			LeanTween.alphaCanvas(hwlogo_cgs[1], 0.05f, 0.8f).setEaseInQuad();
		});
		LeanTween.scale(hwlogo_cgs[1].gameObject, new Vector3(4f, 2f, 1f), 0.4f).setDelay(1f).setEaseInOutQuad();
		LeanTween.alphaCanvas(hwlogo_cgs[1], 0f, 0.6f).setDelay(1f).setEaseInOutQuad();
		LeanTween.alphaCanvas(hwlogo_cgs[2], 1f, 0.5f).setEaseInOutQuad();
		LeanTween.alphaCanvas(hwlogo_cgs[2], 0f, 0.4f).setEaseInOutQuad().setDelay(1f);
		// At about 1s, overlay 1 stretches and fades, overlay 2 fades out and overlay 0 fades in.
		// From 1.01s the logo rises while the text slides in, and at 2.25s both leave.
		LeanTween.alphaCanvas(hwlogo_cgs[0], 1f, 0.4f).setEaseInOutQuad().setDelay(1f);
		LeanTween.moveLocalY(hwlogo, 50f, 0.6f).setEaseInOutQuint().setDelay(1.01f);
		LeanTween.moveLocalY(hwtext, -230f, 0.6f).setEaseInOutQuint().setDelay(1.01f);
		LeanTween.alphaCanvas(hwtextcg, 1f, 0.6f).setEaseInOutQuart().setDelay(1.01f);
		LeanTween.alphaCanvas(hwlogocg, 0f, 0.5f).setEaseInOutQuart().setDelay(2.25f);
		LeanTween.alphaCanvas(hwtextcg, 0f, 0.5f).setEaseInOutQuart().setDelay(2.25f);
		LeanTween.moveLocalY(hwtext, -570f, 0.5f).setEaseInQuint().setDelay(2.25f);
		LeanTween.moveLocalY(hwlogo, 810f, 0.5f).setEaseInQuint().setDelay(2.25f);
		// Later steps are timed from this call: the save icon at 2.2s, epwarning at 5.55s, and the
		// scene load at 11.3s. epwarning's exit starts at 10.8s and ends at 11.15s, just before
		// the load.
		Invoke("savewarning", 2.2f);
		Invoke("epwarning", 5.55f);
		Invoke("killandload", 11.3f);
	}

	private void initMacSettingsPopup()
	{
		allsfx = sfx_gameobject.transform.GetComponents<AudioSource>();
		first_time_mac_popup.transform.localScale = new Vector3(1f, 0.001f, 1f);
		first_time_mac_popup.SetActive(value: true);
		LeanTween.scaleY(first_time_mac_popup, 1f, 0.15f).setEaseOutQuart();
		// Marks options 0 and 2 as the defaults. The fresh zeroed array below matches them.
		checkItem(0);
		checkItem(2);
		mac_selections = new int[2];
	}

	public void clickFirstTimeSetupOption(int whichoption)
	{
		// Ignores clicks until Update has run the timer down to exactly zero.
		if (first_time_clicktimer != 0f)
		{
			return;
		}
		first_time_clicktimer = 0.25f;
		allsfx[0].Play();
		checkItem(whichoption);
		// The two slots together pick the resolution. 0,0 gives 1280x800; 0,1 gives 1920x1200; 1,0
		// gives 1280x720; 1,1 gives 1920x1080. Options 2 and 3 also set fullscreenmode, to 3 or 1.
		if (whichoption == 0)
		{
			mac_selections[0] = 0;
			if (mac_selections[1] == 0)
			{
				GlobalVariables.localsettings.res_w = 1280;
				GlobalVariables.localsettings.res_h = 800;
			}
			else if (mac_selections[1] == 1)
			{
				GlobalVariables.localsettings.res_w = 1920;
				GlobalVariables.localsettings.res_h = 1200;
			}
		}
		else if (whichoption == 1)
		{
			mac_selections[0] = 1;
			if (mac_selections[1] == 0)
			{
				GlobalVariables.localsettings.res_w = 1280;
				GlobalVariables.localsettings.res_h = 720;
			}
			else if (mac_selections[1] == 1)
			{
				GlobalVariables.localsettings.res_w = 1920;
				GlobalVariables.localsettings.res_h = 1080;
			}
		}
		else if (whichoption == 2)
		{
			mac_selections[1] = 0;
			if (mac_selections[0] == 0)
			{
				GlobalVariables.localsettings.res_w = 1280;
				GlobalVariables.localsettings.res_h = 800;
				GlobalVariables.localsettings.fullscreenmode = 3;
			}
			else if (mac_selections[0] == 1)
			{
				GlobalVariables.localsettings.res_w = 1280;
				GlobalVariables.localsettings.res_h = 720;
				GlobalVariables.localsettings.fullscreenmode = 3;
			}
		}
		else if (whichoption == 3)
		{
			mac_selections[1] = 1;
			if (mac_selections[0] == 0)
			{
				GlobalVariables.localsettings.res_w = 1920;
				GlobalVariables.localsettings.res_h = 1200;
				GlobalVariables.localsettings.fullscreenmode = 1;
			}
			else if (mac_selections[0] == 1)
			{
				GlobalVariables.localsettings.res_w = 1920;
				GlobalVariables.localsettings.res_h = 1080;
				GlobalVariables.localsettings.fullscreenmode = 1;
			}
		}
		// Settings are applied on every click but only saved in applyMacSettings.
		SaverLoader.applySavedSettings(GlobalVariables.localsettings);
	}

	private void Update()
	{
		if (first_time_clicktimer > 0f)
		{
			first_time_clicktimer -= Time.deltaTime;
			// Clamps to exactly 0 because the click checks compare against 0f with ==.
			if (first_time_clicktimer < 0f)
			{
				first_time_clicktimer = 0f;
			}
		}
	}

	public void applyMacSettings()
	{
		if (first_time_clicktimer == 0f)
		{
			// A value this large blocks further setup clicks while the popup closes.
			first_time_clicktimer = 999f;
			allsfx[1].Play();
			SaverLoader.saveUpdatedSettings(GlobalVariables.localsettings);
			// The scene continues only through applyAndKillMacPopup, which runs when the closing
			// tween completes.
			LeanTween.scaleY(first_time_mac_popup, 0.001f, 0.15f).setEaseInQuart().setOnComplete(applyAndKillMacPopup);
		}
	}

	private void applyAndKillMacPopup()
	{
		first_time_mac_popup.SetActive(value: false);
		Invoke("doSollaNoAnim", 1.5f);
	}

	private void checkItem(int whichitem)
	{
		GameObject item = first_time_setup_objects[whichitem];
		item.transform.localScale = new Vector3(1.25f, 1.25f, 2f);
		LeanTween.scale(item, new Vector3(1f, 1f, 1f), 0.1f).setEaseOutQuint();
		item.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f);
		item.transform.GetChild(1).GetComponent<Text>().color = new Color(1f, 1f, 1f);
		item.transform.GetChild(2).gameObject.SetActive(value: true);
		item.transform.GetChild(2).localScale = new Vector3(2f, 3f, 2f);
		LeanTween.scale(item.transform.GetChild(2).gameObject, new Vector3(1f, 1f, 1f), 0.15f).setEaseOutQuint();
		int otherItem = 0;
		// Options come in pairs, 0 with 1 and 2 with 3, so checking one unchecks its partner.
		switch (whichitem)
		{
		case 0:
			otherItem = 1;
			break;
		case 1:
			otherItem = 0;
			break;
		case 2:
			otherItem = 3;
			break;
		case 3:
			otherItem = 2;
			break;
		}
		unCheckItem(otherItem);
	}

	private void unCheckItem(int whichitem)
	{
		GameObject item = first_time_setup_objects[whichitem];
		// Greys the icon and label to half brightness at 0.65 alpha, and hides child 2, which
		// checkItem shows and pops in.
		item.transform.GetChild(0).GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.65f);
		item.transform.GetChild(1).GetComponent<Text>().color = new Color(0.5f, 0.5f, 0.5f, 0.65f);
		item.transform.GetChild(2).gameObject.SetActive(value: false);
	}

	private void savewarning()
	{
		saveanim.animateSave();
	}

	private void epwarning()
	{
		LeanTween.alphaCanvas(epwarningcg, 1f, 1.25f).setEaseInOutQuart();
		epwarningtxt1.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		epwarningtxt2.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		LeanTween.scale(epwarningtxt1, new Vector3(1f, 1f, 1f), 0.75f).setEaseOutQuint();
		LeanTween.scale(epwarningtxt2, new Vector3(1f, 1f, 1f), 0.75f).setDelay(0.25f).setEaseOutQuint();
		LeanTween.rotateZ(epwarningtxt1, 65f, 0.35f).setDelay(5.25f).setEaseInQuart();
		LeanTween.rotateZ(epwarningtxt2, 65f, 0.35f).setDelay(5.25f).setEaseInQuart();
		LeanTween.alphaCanvas(epwarningcg, 0f, 0.35f).setDelay(5.25f).setEaseInOutQuart();
		LeanTween.moveLocalX(epwarningtxt1, -1600f, 0.35f).setDelay(5.25f).setEaseInQuart();
		LeanTween.moveLocalX(epwarningtxt2, 1600f, 0.35f).setDelay(5.25f).setEaseInQuart();
	}

	private void killandload()
	{
		// Stops all running tweens before the scene change, including ones still queued from the
		// intro.
		LeanTween.cancelAll();
		if (GlobalVariables.playtest_mode)
		{
			SceneManager.LoadScene("playtest");
		}
		else
		{
			SceneManager.LoadScene("saveslot");
		}
	}
}
