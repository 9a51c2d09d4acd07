/*
 * Finds the song background's plane, two images, eight foreground objects and confetti holder by
 * fixed child positions under fullbgobject, then either builds the background and confetti or
 * hides them all and clears the camera to black. Start begins this chain only when
 * testing_animations is set; otherwise setUpBGControllerRefs must be called from outside.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public partial class BGController : MonoBehaviour
{
	public GameController gamecontroller;

	public ConfettiMaker confettimaker;

	public bool testing_animations;

	private bool fullyloaded;

	public GameObject fullbgobject;

	private GameObject bgplane;

	private Image bgimg1;

	private Image bgimg2;

	private GameObject img1fade;

	private GameObject fg1;

	private GameObject fg2;

	private GameObject fg3;

	private GameObject fg4;

	private GameObject fg5;

	private GameObject fg6;

	private GameObject fg7;

	private GameObject fg8;

	private int bballphotoindex;

	private int baboonimagecounter;

	private float wtspeed;

	public GameObject conf1;

	public GameObject conf2;

	public GameObject conf3;

	private GameObject confholder;

	private Animator bg_animator;

	private SpriteRenderer[] robotsprites;

	public bool confetti_on;

	private void Start()
	{
		if (testing_animations)
		{
			SaverLoader.tryToLoadSettings(apply: false);
			// The setup reads GlobalVariables.localsettings, so settings are loaded first; with
			// the 0.1 s delay below, references resolve 0.25 s after Start.
			Invoke("setUpBGControllerRefs", 0.15f);
		}
	}

	public void setUpBGControllerRefs()
	{
		Invoke("setUpBGControllerRefsDelayed", 0.1f);
	}

	private void setUpBGControllerRefsDelayed()
	{
		// References depend on child order: child 0 holds the images (bgimg1 at index 1, bgimg2 at
		// 0), child 1 holds eight foregrounds; reordering the hierarchy breaks these lookups.
		bgplane = fullbgobject.transform.GetChild(0).gameObject;
		bgimg1 = fullbgobject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Image>();
		bgimg2 = fullbgobject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Image>();
		img1fade = fullbgobject.transform.GetChild(0).GetChild(1).gameObject;
		fg1 = fullbgobject.transform.GetChild(1).GetChild(0).gameObject;
		fg2 = fullbgobject.transform.GetChild(1).GetChild(1).gameObject;
		fg3 = fullbgobject.transform.GetChild(1).GetChild(2).gameObject;
		fg4 = fullbgobject.transform.GetChild(1).GetChild(3).gameObject;
		fg5 = fullbgobject.transform.GetChild(1).GetChild(4).gameObject;
		fg6 = fullbgobject.transform.GetChild(1).GetChild(5).gameObject;
		fg7 = fullbgobject.transform.GetChild(1).GetChild(6).gameObject;
		fg8 = fullbgobject.transform.GetChild(1).GetChild(7).gameObject;
		// GetChild(2) throws when fewer than three children exist, so this test only skips a
		// destroyed object.
		if (fullbgobject.transform.GetChild(2).gameObject)
		{
			confholder = fullbgobject.transform.GetChild(2).gameObject;
			confettimaker.confholder = fullbgobject.transform.GetChild(2).gameObject;
		}
		if (!GlobalVariables.localsettings.acc_disablesongbgs)
		{
			buildBG(songname);
			confettimaker.setUpConfetti();
			// fullyloaded becomes true only here, staying false when song backgrounds are
			// disabled.
			fullyloaded = true;
		}
		else
		{
			bgplane.SetActive(value: false);
			fg1.SetActive(value: false);
			fg2.SetActive(value: false);
			fg3.SetActive(value: false);
			fg4.SetActive(value: false);
			fg5.SetActive(value: false);
			fg6.SetActive(value: false);
			fg7.SetActive(value: false);
			fg8.SetActive(value: false);
			// Requires a Camera on fullbgobject; opaque black replaces the hidden background.
			fullbgobject.transform.gameObject.GetComponent<Camera>().backgroundColor = new Color(0f, 0f, 0f, 1f);
		}
	}
}
