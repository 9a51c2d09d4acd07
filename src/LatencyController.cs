/*
 * Runs a latency calibration panel. A looping metronome plays sounds midway through each cycle and
 * flashes one glow later by the current latency. Letter keys, space or the button flash a second
 * glow and fold their timing error into avg_latency. The slider and reset set the value directly.
 * Confirm hands the value and the chosen scroll mode to the home controller, and cancel closes the
 * panel through it. initializeLatencyWindow seeds the value and controls from stored settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class LatencyController : MonoBehaviour {

	public HomeController hc;
	
	/// <summary>
	/// Start fills this with the metronome glow at index 0 and the player glow at index 1.
	/// </summary>
	private CanvasGroup[] beats = new CanvasGroup[2];
	
	[SerializeField]
	private CanvasGroup beat_glow1;
	[SerializeField]
	private CanvasGroup beat_glow2;
	
	private float beat_timer = 0f;
	
	private bool readyforvisualbeat = true;
	private bool readyforbeat = true;

	[SerializeField]
	private RadioButtonGroup scrolling_mode_radio_buttons;
	
	public Slider slider_latency;
	
	private bool btnhovering;
	
	public Text avg_latency_text;
	public Text btn_text;
	
	public AudioSource[] sfx = new AudioSource[0];
	
	public int avg_latency;

	// Use this for initialization
	void Start () {
		beats[0] = beat_glow1;
		beats[1] = beat_glow2;
	}

	
	
	// Update is called once per frame
	void Update () {
	
		if(base.gameObject.activeSelf) {
	
			// One cycle is 1 timer unit, about 0.83 s. Latency in ms is added to timer units
			// directly: 100 moves the metronome glow from 0.5 to 0.6.
			beat_timer += Time.deltaTime * 1.2f;
			
			if(beat_timer >= 0.5f && readyforbeat) {
				readyforbeat = false;
				playSfx(0);
				playSfx(1);
			}
			
			if(beat_timer >= 0.5f + avg_latency * 0.001f && readyforvisualbeat) {
				readyforvisualbeat = false;
				doBeat(0);
			}
			
			if(beat_timer > 1f) {
				readyforvisualbeat = true;
				readyforbeat = true;
				beat_timer = 0f;
				playSfx(0);
			}
			
			
			
			if(
			Input.GetKeyDown(KeyCode.A) ||
			Input.GetKeyDown(KeyCode.B) ||
			Input.GetKeyDown(KeyCode.C) ||
			Input.GetKeyDown(KeyCode.D) ||
			Input.GetKeyDown(KeyCode.E) ||
			Input.GetKeyDown(KeyCode.F) ||
			Input.GetKeyDown(KeyCode.G) ||
			
			Input.GetKeyDown(KeyCode.H) ||
			Input.GetKeyDown(KeyCode.I) ||
			Input.GetKeyDown(KeyCode.J) ||
			Input.GetKeyDown(KeyCode.K) ||
			Input.GetKeyDown(KeyCode.L) ||
			Input.GetKeyDown(KeyCode.M) ||
			Input.GetKeyDown(KeyCode.N) ||
			
			Input.GetKeyDown(KeyCode.O) ||
			Input.GetKeyDown(KeyCode.P) ||
			Input.GetKeyDown(KeyCode.Q) ||
			Input.GetKeyDown(KeyCode.R) ||
			Input.GetKeyDown(KeyCode.S) ||
			Input.GetKeyDown(KeyCode.T) ||
			Input.GetKeyDown(KeyCode.U) ||
			
			Input.GetKeyDown(KeyCode.V) ||
			Input.GetKeyDown(KeyCode.W) ||
			Input.GetKeyDown(KeyCode.X) ||
			Input.GetKeyDown(KeyCode.Y) ||
			Input.GetKeyDown(KeyCode.Z) ||
			
			Input.GetKeyDown(KeyCode.Space)
			) {
				
				// A key press is ignored only when the pointer is over the button and the left
				// mouse button went down in the same frame.
				if(!btnhovering || !Input.GetMouseButtonDown(0)) {
					doBeat(1);
				}
				
			}
			
			
		}
	}
	
	public void clickBeatButton() {
	
		doBeat(1);
	
	}
	
	
	private void playSfx(int whichsound) {
		sfx[whichsound].Play();
	}
	
	public void setLatencyText() {
		
		avg_latency_text.text = "latency adjustment: " + avg_latency.ToString() + "<size=14>ms</size>";
		
	}
	
	public void mouseOverButton() {
	
		btnhovering = true;
		
	}
	
	public void mouseOutButton() {
		
		btnhovering = false;
	}
	
	/// <summary>
	/// Zeroes the latency and selects scroll mode 0; nothing is stored until confirm.
	/// </summary>
	public void clickReset() {
		avg_latency = 0;
		setLatencyText();
		setLatencySlider();
		scrolling_mode_radio_buttons.checkButton(0);
	}
	
	public void adjustSlider() {
	
		// Floor turns the slider value into whole milliseconds.
		avg_latency = (int)Mathf.Floor(slider_latency.value);
		setLatencyText();
	
	}
	
	public void clickCancel() {
		hc.closeLatencyPanel();
	}
	
	public void clickConfirm() {
		
		hc.homescreen_latency = avg_latency;
		
		// The scroll mode is written to settings here; the latency itself goes through the home
		// controller.
		GlobalVariables.localsettings.scroll_mode = scrolling_mode_radio_buttons.current_value; 
		
		
		hc.applyLatency(avg_latency);
		
	}
	
	private void setLatencySlider() {
		slider_latency.value = avg_latency;
	}
	
	public void initializeLatencyWindow(int latency) {
		
		avg_latency = latency;
		setLatencyText();
		setLatencySlider();
		scrolling_mode_radio_buttons.initializeButtons(GlobalVariables.localsettings.scroll_mode);
		
	}
	
	
	
	
	
	private void doBeat(int beatnum) {
		
		CanvasGroup beatref = beats[beatnum];
		
		// Cancels the previous tweens so a quick repeat restarts the glow from full.
		LeanTween.cancel(beatref.gameObject);
		
		
		beatref.alpha = 1f;
		beatref.gameObject.transform.localScale = new Vector3(2f, 2f, 1f);
		
		LeanTween.scale(beatref.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.3f).setEase(LeanTweenType.easeOutQuart);
		
		LeanTween.alphaCanvas(beatref, 0f, 0.3f).setEase(LeanTweenType.easeOutQuart);
		
		
		if(beatnum == 1) {
			
			// Averages the old value with this press's offset from 0.5, scaled by 1000. With avg
			// 40 and a press at 0.58: (40 + 80) / 2 = 60. A press at 0.45 contributes -50.
			float offbeatadjust = beat_timer - 0.5f;
			
			float latency_sum = avg_latency + offbeatadjust * 1000f;
			
			float averaged_latency = latency_sum * 0.5f;
			
			avg_latency = (int)Mathf.Floor(averaged_latency);
			
			
		}
		
		
		
		setLatencyText();
		setLatencySlider();
	}
	
}
