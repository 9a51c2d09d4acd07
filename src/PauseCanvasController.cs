/*
 * Drives the in-game pause overlay. showPausePanel slides the button panel up from below and fades
 * in the dark backdrop, and hidePausePanel reverses this before deactivating the parent canvas.
 * Resume runs a two-second countdown that drains a circle and a number and ticks four times, then
 * calls gc.resumeTrack. Retry and quit slide the panel away, hand off to whichever game controller
 * is assigned, and close the curtain on pausable tracks. The shared done_animating flag is false
 * during every slide and countdown, so clicks are ignored until the current tween completes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PauseCanvasController : MonoBehaviour
{
	/// <summary>
	/// Set false when any slide or countdown starts, and set back to true only by setDoneAnimating
	/// or setActiveFalse from tween completion callbacks.
	/// </summary>
	public bool done_animating = true;
	public CanvasGroup pausefade;
	[SerializeField]
	private GameObject pausearrow = null;
	[SerializeField]
	private RectTransform pausearrowr = null;
	public GameController gc; //lel must either declare this here, or get it the hard way
	public GameControllerSwitch gc_switch;
	public GameObject panelobj;
	public RectTransform panelrect;
	/// <summary>
	/// Once retry or quit is chosen, this becomes true and nothing in this class clears it, so
	/// further clicks and arrow moves are ignored.
	/// </summary>
	public bool pausebuttonclicked = false;
	[SerializeField]
	private Button defaultbutton = null;
	[SerializeField]
	private CurtainController curtaincontroller;

	//countdown
	[Header("Countdown")]
	[SerializeField]
	private GameObject unpause_countdown_gameobject = null;
	[SerializeField]
	private RectTransform unpause_countdown_rect = null;
	[SerializeField]
	private Text unpause_countdown_text = null;
	[SerializeField]
	private Image unpause_countdown_circle = null;
	[SerializeField]
	private AudioSource unpause_audio = null;
	[SerializeField]
	private AudioClip[] unpause_audioclips = null;
	/// <summary>
	/// sfxTick plays clip resume_clip + 1, so clips 1 to 4 follow clip 0 and unpause_audioclips
	/// needs at least five entries.
	/// </summary>
	private int resume_clip = 0;
	/// <summary>
	/// The countdown multiplies its 1-to-0 value by this, so the backdrop fades out from exactly
	/// the paused alpha.
	/// </summary>
	private float paused_bg_fade_amount = 0.9f;

	void Awake() {
		// Hides the whole parent canvas at load; setActiveFalse hides the same object when the
		// overlay closes.
		transform.parent.gameObject.SetActive(false);
	}

	public void showPausePanel() {
		done_animating = false;
		unpause_countdown_gameobject.SetActive(false);
		pausefade.alpha = 0f;

		// On a non-pausable track, defaultbutton is disabled and dimmed to 20% alpha through its
		// first child Text and second child Image, and the arrow starts on button 1.
		if (gc.track_is_pausable) {
			mouseOverButton(0);
			LeanTween.alphaCanvas(pausefade, paused_bg_fade_amount, 0.25f).setEaseInOutQuart();
			pausefade.transform.localScale = new Vector3(2f, 2f, 1f);
			LeanTween.scale(pausefade.gameObject, new Vector3(1f, 1f, 1f), 0.25f).setEaseOutQuart();
		} else {
			mouseOverButton(1);
			defaultbutton.interactable = false;
			defaultbutton.transform.GetChild(0).GetComponent<Text>().color = new Color(1f, 1f, 1f, 0.2f);
			defaultbutton.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
		}

		panelrect.anchoredPosition3D = new Vector3(0f, -330f, 0f);
		// The panel rises from y -400 to 0 over 0.4 s, and clicks are accepted only once this
		// completes.
		LeanTween.value(-400f, 0f, 0.4f).setEaseOutQuint().setOnUpdate((float val) => {
			panelrect.anchoredPosition3D = new Vector3(0f, val, 0f);
		}).setOnComplete(setDoneAnimating);
	}

	void setDoneAnimating() {
		done_animating = true;
	}

	public void hidePausePanel() {
		done_animating = false;
		LeanTween.alphaCanvas(pausefade, 0f, 0.25f).setEaseInOutQuad();
		
		panelrect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		LeanTween.value(0f, 400f, 0.4f).setEaseInQuart().setOnUpdate((float val) => {
			panelrect.anchoredPosition3D = new Vector3(0f, val, 0f);
		}).setOnComplete(setActiveFalse);
	}

	void resumeFromPause() {
		unpause_countdown_text.text = "0";
		LeanTween.value(0f, 300f, 0.2f).setEaseInOutQuart().setOnUpdate((float val) => {
			unpause_countdown_rect.anchoredPosition3D = new Vector3(0f, val, 0f);
		}).setOnComplete(() => {
			unpause_countdown_gameobject.SetActive(false);
			setActiveFalse();
		});
		// The track resumes as soon as the countdown ends, while the badge is still sliding away
		// for 0.2 s.
		gc.resumeTrack();
	}

	void setActiveFalse() {
		done_animating = true;
		transform.parent.gameObject.SetActive(false);
	}

	void playUnpauseAudio(int whichclip) {
		unpause_audio.Stop();
		unpause_audio.clip = unpause_audioclips[whichclip];
		unpause_audio.Play();
	}

	public void clickResume() {
		if (done_animating) {
			playUnpauseAudio(0);
			resume_clip = 0;
			
			done_animating = false;
			unpause_countdown_gameobject.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, -290f, 0f);
			unpause_countdown_gameobject.SetActive(true);

			LeanTween.value(-290f, 0f, 0.2f).setEaseInOutQuart().setOnUpdate((float val) => {
				unpause_countdown_rect.anchoredPosition3D = new Vector3(0f, val, 0f);
			});
			LeanTween.value(0f, 400f, 0.2f).setEaseInOutQuart().setOnUpdate((float val) => {
				panelrect.anchoredPosition3D = new Vector3(0f, val, 0f);
			});

			unpause_countdown_circle.fillAmount = 1f;
			unpause_countdown_text.text = "";

			float total_tick_duration = 2f;
			float time_first_tick = 0.25f;
			// val falls from 1 to 0 over 2 s after a 0.25 s delay, and the label shows Floor(val *
			// 3 + 1): 3 above 2/3, 2 above 1/3 and 1 below that (val 0.5 gives Floor(2.5) = 2);
			// resumeFromPause then writes 0.
			LeanTween.value(1f, 0f, total_tick_duration).setDelay(time_first_tick).setOnUpdate((float val) => {
				pausefade.alpha = val * paused_bg_fade_amount;
				unpause_countdown_circle.fillAmount = val;
				unpause_countdown_text.text = Mathf.Floor(val * 3f + 1f).ToString();
			}).setOnComplete(resumeFromPause);

			// Ticks land at 0.25, 0.92, 1.58 and 2.25 s, a third of the drain apart, with the last
			// on completion. Invoke uses the method name as a string, so renaming sfxTick breaks
			// this without a compile error.
			Invoke("sfxTick", (total_tick_duration / 3f) * 0f + time_first_tick);
			Invoke("sfxTick", (total_tick_duration / 3f) * 1f + time_first_tick);
			Invoke("sfxTick", (total_tick_duration / 3f) * 2f + time_first_tick);
			Invoke("sfxTick", (total_tick_duration / 3f) * 3f + time_first_tick);
		}
	}

	void sfxTick() {
		unpause_countdown_gameobject.transform.localScale = new Vector3(0.55f, 0.75f, 1f);
		LeanTween.scale(unpause_countdown_gameobject.gameObject, new Vector3(0.5f, 0.5f, 1f), 0.15f).setEaseOutQuart();
		unpause_countdown_text.transform.localScale = new Vector3(2f, 2f, 1f);
		LeanTween.scale(unpause_countdown_text.gameObject, new Vector3(1f, 1f, 1f), 0.15f).setEaseOutQuart();
		playUnpauseAudio(resume_clip + 1);
		resume_clip += 1;
	}

	public void mouseOverButton(int button_index) {
		if (!pausebuttonclicked) {
			Vector3 arrowpos = pausearrowr.anchoredPosition3D;
			// Arrow rows sit 46 units apart starting at -31: button 0 at -31, button 1 at -77,
			// button 2 at -123.
			float goal_y = -31 - 46 * button_index;
			LeanTween.cancel(pausearrowr.gameObject);
			LeanTween.value(arrowpos.y, goal_y, 0.15f).setEaseOutQuint().setOnUpdate((float val) => {
				pausearrowr.anchoredPosition3D = new Vector3(arrowpos.x, val, arrowpos.z);
			});
		}
	}

	public void clickButton1() { //retry
		if (!pausebuttonclicked && done_animating) {
			done_animating = false;
			pausebuttonclicked = true;
			LeanTween.value(0f, 400f, 0.5f).setEaseInQuart().setOnUpdate((float val) => {
				panelrect.anchoredPosition3D = new Vector3(0f, val, 0f);
			});
			LeanTween.alphaCanvas(pausefade, 0f, 0.5f).setEaseInOutQuart();

			// gc takes priority over gc_switch when both are assigned.
			if (gc != null) {
				gc.pauseRetryLevel();
			} else if (gc_switch != null) {
				gc_switch.pauseRetryLevel();
			}

			if (gc != null && gc.track_is_pausable) {
				curtaincontroller.closeCurtain(false);
			}
		}
	}

	public void clickButton2() { //quit
		if (!pausebuttonclicked && done_animating) {
			done_animating = false;
			pausebuttonclicked = true;
			LeanTween.value(0f, 400f, 0.5f).setEaseInQuart().setOnUpdate((float val) => {
				panelrect.anchoredPosition3D = new Vector3(0f, val, 0f);
			});
			LeanTween.alphaCanvas(pausefade, 0f, 0.5f).setEaseInOutQuart();

			if (gc != null) {
				gc.pauseQuitLevel();
			} else if (gc_switch != null) {
				gc_switch.pauseQuitLevel();
			}

			if (gc != null && gc.track_is_pausable) {
				curtaincontroller.closeCurtain(false);
			}
		}
	}
}
