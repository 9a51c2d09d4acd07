/*
 * Plays the title intro: a fade in from black, a camera swing and zoom onto the trombone,
 * scrolling waves and pattern, title pieces sliding in, and start and quit buttons popping in.
 * After about a second introtext gives the titles a ping-pong drift, while Update keeps the
 * trombone and both spirals spinning. clickStart sets a one-shot flag that blocks further clicks
 * and hover scaling, then plays the exit animation. The home scene loads 0.8 s later, after every
 * tween is cancelled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IntroController : MonoBehaviour {

	/// <summary>
	/// Set once by clickStart; from then on hvrbtn and later start clicks do nothing.
	/// </summary>
	private bool clickedsomething;
	
	public Camera trombonecam;
	
	public GameObject camfade;
	public GameObject camflash;
	
	public GameObject bgspiral1;
	public GameObject bgspiral2;
	public GameObject bgpattern;
	public GameObject trombone;
	public GameObject topwave;
	public GameObject bottomwave;
	public GameObject titletop;
	public GameObject titlebottom;
	
	public GameObject btn_start;
	public GameObject btn_quit;
	
	// Use this for initialization
	void Start () {
	
		camfade.SetActive(true); 
		
		clickedsomething = false;
		
		LeanTween.alpha(camfade, 0f, 1f).setEase(LeanTweenType.easeInOutQuart);
		
		LeanTween.value(-16f, 0f, 1f).setEase(LeanTweenType.easeInOutQuint).setOnUpdate(
			(float val) => 
			{
				trombonecam.transform.eulerAngles = new Vector3(0f, val, 0f);
			}
		);
		
		// The zoom lasts 2 s, twice as long as the 1 s swing from -16 degrees to 0.
		LeanTween.value(19f, 70f, 2f).setEase(LeanTweenType.easeInOutQuint).setOnUpdate(
			(float val) => 
			{
				trombonecam.fieldOfView = val;
			}
		);
		
		// setLoopClamp restarts each tween from its start position, so the waves and pattern
		// scroll endlessly.
		LeanTween.moveLocal(topwave, new Vector3(617f, 129f, 0f), 1f).setLoopClamp();
		
		LeanTween.moveLocal(bottomwave, new Vector3(-811f, -197f, 0f), 1.5f).setLoopClamp();
		
		LeanTween.moveLocal(bgpattern, new Vector3(-408.9f, -358f, 0f), 15f).setEase(LeanTweenType.linear).setLoopClamp();
		
		
		RectTransform titletoprect = titletop.GetComponent<RectTransform>();
		RectTransform titlebottomrect = titlebottom.GetComponent<RectTransform>();
		
		// Titles start off screen at the same points doLeaveAnimation later sends them back to.
		titletoprect.anchoredPosition3D = new Vector3(1540f, 760f, 0f);
		titlebottomrect.anchoredPosition3D = new Vector3(1661f, 102f, 0f);
		
		titlebottomrect = null;
		
		// Buttons start at near-zero scale and grow in after delays of 0.75 and 0.95 s.
		btn_start.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
		btn_quit.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
		
		LeanTween.scale(btn_start, new Vector3(1f, 1f, 1f), 0.25f).setDelay(0.75f).setEase(LeanTweenType.easeOutBack);
		LeanTween.scale(btn_quit, new Vector3(1f, 1f, 1f), 0.25f).setDelay(0.95f).setEase(LeanTweenType.easeOutBack);
		
		
		LeanTween.moveLocal(titletop, new Vector3(0f, 0f, 0f), 1f).setEase(LeanTweenType.easeInOutQuart);
		
		LeanTween.moveLocal(titlebottom, new Vector3(56f, -288f, 0f), 1f).setEase(LeanTweenType.easeInOutQuart);
		
		// Fires just after the 1 s slide-in tweens end, so the drift starts from the arrived
		// positions.
		Invoke("introtext", 1.01f);
		
	}
	
	
	public void hoverStart() {
		
		hvrbtn(btn_start, true);
		
	}

	public void hoverOutStart() {
		
		hvrbtn(btn_start, false);
		
	}
	
	public void hoverQuit() {
		
		hvrbtn(btn_quit, true);
		
	}

	public void hoverOutQuit() {
		
		hvrbtn(btn_quit, false);
		
	}
	
	/// <summary>
	/// Hover scaling is skipped after a click so it cannot override the exit shrink.
	/// </summary>
	private void hvrbtn(GameObject btn, bool over) {
	
		if(!clickedsomething) {
			
			if(over) {
			
				LeanTween.scale(btn, new Vector3(1.2f, 1.2f, 1f), 0.12f).setEase(LeanTweenType.easeOutBack);
			
			} else {
			
				LeanTween.scale(btn, new Vector3(1f, 1f, 1f), 0.12f).setEase(LeanTweenType.easeOutBack);
			
			}
		}
	}
	
	private void introtext() {
	
		LeanTween.moveLocal(titletop, new Vector3(24f, 11f, 0f), 1f).setEase(LeanTweenType.easeInOutQuart).setLoopPingPong();
		
		LeanTween.moveLocal(titlebottom, new Vector3(46f, -301f, 0f), 1f).setDelay(0.1f).setEase(LeanTweenType.easeInOutQuart).setLoopPingPong();
	
	
	}
	
	
	// Update is called once per frame
	void Update () {
	
	
		// Rotation rates are in degrees per second around z.
		trombone.transform.Rotate(new Vector3(0f, 0f, 55f * Time.deltaTime));
		
		bgspiral1.transform.Rotate(new Vector3(0f, 0f, 180f * Time.deltaTime));
	
		bgspiral2.transform.Rotate(new Vector3(0f, 0f, 283f * Time.deltaTime));
	
	}
	
	
	
	
	
	
	
	
	public void clickStart() {
	
		if(!clickedsomething) {
		
			clickedsomething = true;
		
			doLeaveAnimation();
			
		}
		
	}
	
	
	
	
	
	private void doLeaveAnimation() {
	
		LeanTween.alpha(camflash, 1f, 0f);
		// The flash snaps to full, then fades out over 0.1 s, twice.
		LeanTween.alpha(camflash, 0f, 0.1f).setEase(LeanTweenType.easeInQuint).setLoopClamp().setLoopCount(2);
		
		LeanTween.scale(btn_start, new Vector3(0.001f, 0.001f, 1f), 0.25f).setEase(LeanTweenType.easeInOutQuart);
		LeanTween.scale(btn_quit, new Vector3(0.001f, 0.001f, 1f), 0.25f).setDelay(0.15f).setEase(LeanTweenType.easeInOutQuart);

		// Stops the ping-pong drift before the titles are sent back off screen.
		LeanTween.cancel(titletop);
		LeanTween.cancel(titlebottom);
		LeanTween.moveLocal(titletop, new Vector3(1540f, 760f, 0f), 0.45f).setEase(LeanTweenType.easeInQuart);
		
		LeanTween.moveLocal(titlebottom, new Vector3(1661f, 102f, 0f), 0.45f).setEase(LeanTweenType.easeInQuart);
		
		LeanTween.move(trombone, new Vector3(1.75f, 4.25f, -2.5f), 0.5f).setEase(LeanTweenType.easeInQuart);
		
		// The fade to black runs from 0.5 s to 0.75 s, finishing before the scene loads at 0.8 s.
		LeanTween.alpha(camfade, 1f, 0.25f).setDelay(0.5f);
	
		Invoke("goToTitle", 0.8f);
	}
	
	private void goToTitle() {
		
		// Clears every LeanTween, including the endless loops started in Start, before leaving the
		// scene.
		LeanTween.cancelAll();
		
		SceneManager.LoadScene("home");
	}
}
