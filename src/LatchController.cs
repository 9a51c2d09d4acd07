/*
 * Runs a five-latch panel that opens a hatch. When the panel is shown it counts how many latches
 * the player may open. Latches 0–3 open in any order while that count allows, and latch 4 needs
 * all four open before it calls unlockHatch and closes the panel. A valid click plays the next
 * latch sound, shakes the panel, flashes that latch's glow and bursts particles; a rejected click
 * plays an error sound and a smaller shake. Update turns latchzpos, shakemult and the mouse
 * position into the panel's position and tilt. Start deactivates the object after caching
 * references, so showHatchCanvas must run first; readytoclose gates hideLatchCanvas.
 */
using UnityEngine;

public class LatchController : MonoBehaviour {

	private float latchzpos = 5f;
	private bool[] latchstates = new bool[5];
	public GameObject[] latches = new GameObject[5];
	/// <summary>
	/// Start fills this from every AudioSource on latchsfx. Indices 0–4 play by open count, 5 on
	/// showing, 6 on hiding and 7 on rejected clicks.
	/// </summary>
	private AudioSource[] latch_sfx = new AudioSource[8];
	public GameObject[] latchglows = new GameObject[5];
	public GameObject[] latchbuttons = new GameObject[5];
	
	public TootVesselSceneScript scenecontroller;
	
	public CanvasGroup fullfade;
	
	private bool readytoclose;
	public GameObject allbtns;
	
	private GameObject latchobj;
	
	
	/// <summary>
	/// latchshake is a phase advancing 70 radians per second; shakemult is the amplitude, which
	/// tweens down to 0.
	/// </summary>
	private float latchshake;
	private float shakemult;
	
	private int latchcount;
	
	/// <summary>
	/// Number of latch opens allowed, set by showHatchCanvas.
	/// </summary>
	private int num_s;
	
	public GameObject latchsfx;
	
	public GameObject particleobj;
	
	private ParticleSystem latchps;
	private ParticleSystem latchps2;
	
	// Use this for initialization
	void Start () {
		
		latch_sfx = latchsfx.GetComponents<AudioSource>();
		
		fullfade.alpha = 1f;
		
		latchstates = new bool[5];
		
		latches[0].SetActive(true);
		latches[1].SetActive(true);
		latches[2].SetActive(true);
		latches[3].SetActive(true);
		latches[4].SetActive(true);
		
		latchbuttons[0].SetActive(true);
		latchbuttons[1].SetActive(true);
		latchbuttons[2].SetActive(true);
		latchbuttons[3].SetActive(true);
		latchbuttons[4].SetActive(true);
		
		
		latchps = particleobj.transform.GetChild(0).GetComponent<ParticleSystem>();
		latchps2 = particleobj.transform.GetChild(1).GetComponent<ParticleSystem>();
		
		latchobj = base.transform.GetChild(0).gameObject;
		
		// Deactivated after caching, so Update does not run until showHatchCanvas activates it.
		base.gameObject.SetActive(false);
	}
	
	
	
	
	public void hideLatchCanvas() {
	
		if(readytoclose) {
		
			latch_sfx[6].Play();
		
			allbtns.SetActive(false);
			readytoclosefalse();
		
			// Pulls the panel from z 10 back to 9 while the fade covers it; killcanvas hides the
			// object once both finish.
			LeanTween.value(10f, 9f, 0.5f).setEase(LeanTweenType.easeOutQuart).setOnUpdate(
				(float val) => 
				{
					latchzpos = val;
				}
			);
			
			LeanTween.alphaCanvas(fullfade, 1f, 0.5f);
			
				Invoke("killcanvas", 0.5f);
			
			
		}

	}
	
	private void killcanvas() {
	
		base.gameObject.SetActive(false);
	
	}
	
	public void showHatchCanvas() {
	
		num_s = 0;
		// Counts saved track entries whose second field is "S" in any case; null entries are
		// skipped.
		if(!GlobalVariables.localsettings.acc_unlockhatches) {
		
			for(int i = 0; i < GlobalVariables.localsave.data_trackscores.Length; i++) {
			
				if(GlobalVariables.localsave.data_trackscores[i] != null) {
				
					if(GlobalVariables.localsave.data_trackscores[i][1].ToUpper() == "S") {
					
						num_s++;
					
					}
				
				}
			
			}
		
		} else if(GlobalVariables.localsettings.acc_unlockhatches) {
		
			// The unlock-hatches setting allows one open per four tracks played; 10 tracks gives
			// 2.
			num_s = (int)Mathf.Floor(GlobalVariables.localsave.tracks_played * 0.25f);
			
		
		
		}
	
	
		base.gameObject.SetActive(true);
		
		latch_sfx[5].Play();
		
		allbtns.SetActive(true);
		
		readytoclosefalse();
		
		LeanTween.alphaCanvas(fullfade, 0f, 1f);
		
		// The panel starts at z 6 and eases to 10 over 1 s; readytoclose turns true only when that
		// ends.
		latchobj.transform.localPosition = new Vector3(0f, 0f, 6f);
		LeanTween.value(6f, 10f, 1f).setEase(LeanTweenType.easeOutQuart).setOnUpdate(
			(float val) => 
			{
				latchzpos = val;
			}
		);
		
		Invoke("readytoclosetrue", 1f);
	}
	
	private void readytoclosetrue() {
	
		readytoclose = true;
	
	}
	private void readytoclosefalse() {
	
		readytoclose = false;
	
	}
	
	public void clickLatch0() {
		clickLatch(0);
	}
	
	public void clickLatch1() {
		clickLatch(1);
	}
	
	public void clickLatch2() {
		clickLatch(2);
	}
	
	public void clickLatch3() {
		clickLatch(3);
	}
	
	public void clickLatch4() {
		clickLatch(4);
	}
	
	public void clickLatch(int latchindex) {
	
		if(!latchstates[latchindex]) {
			
			//if latch index is from 0 to 3, you can click it freely.
			//otherwise, make sure all other latches are set
			if(latchindex < 4 || (latchindex == 4 && latchstates[0] && latchstates[1] && latchstates[2] && latchstates[3])) {
		
				// With num_s 2, the first two opens succeed and the third is rejected. Latch 4 can
				// only come after four opens, so it needs num_s of at least 4.
				if(latchcount < num_s || num_s >= 4) {
		
					// The sound depends on how many latches are already open, not on which latch
					// was clicked.
					latch_sfx[latchcount].Play();
					
					latchcount++;
					
					
					float fmagnitude = 1.5f;
					
					// Reduce flashing shrinks the shake, dims the glow pulse to 0.2 and skips the
					// particles.
					if(GlobalVariables.localsettings.acc_reduceflashing) {
						fmagnitude = 0.25f;
					}
					
					
					LeanTween.value(fmagnitude, 0f, 0.4f).setOnUpdate(
						(float val) => 
						{
							shakemult = val;
						}
					);
					
					
					latchstates[latchindex] = true;
					if(!GlobalVariables.localsettings.acc_reduceflashing) {
						LeanTween.alpha(latchglows[latchindex], 1f, 0.1f).setLoopCount(2).setLoopPingPong();
					} else {				
						LeanTween.alpha(latchglows[latchindex], 0.2f, 0.2f).setLoopCount(2).setLoopPingPong();
					}
					
					particleobj.transform.localPosition = latches[latchindex].transform.localPosition;
					latchps.Clear();
					latchps2.Clear();
					if(!GlobalVariables.localsettings.acc_reduceflashing) {
						latchps.Play();
						latchps2.Play();
					}
					
					
					latchbuttons[latchindex].SetActive(false);
					latches[latchindex].SetActive(false);
					
					if(latchindex == 4) {
						
						//unlock hatch
						
						scenecontroller.unlockHatch();
						
						allbtns.SetActive(false);
						
						// Set directly so the scheduled hideLatchCanvas passes its gate even
						// though the buttons are hidden.
						readytoclosetrue();
						
						Invoke("hideLatchCanvas", 1.25f);
					}
					
				} else {
				
					badClick();
				
				}
				
			} else {
			
				badClick();
			
			}
			
		} else {
		
			// Clicking an already open latch is rejected only while some latch is still closed.
			if(!latchstates[0] || !latchstates[1] || !latchstates[2] || !latchstates[3] || !latchstates[4]) {
			
				badClick();
			
			}
		
		}
	}
	
	private void badClick() {
	
		latch_sfx[7].Play();
	
		LeanTween.value(0.5f, 0f, 0.15f).setOnUpdate(
			(float val) => 
			{
				shakemult = val;
			}
		);
	
	}
	
	private void Update() {
	
		// The sine is taken before the phase advances. The x offset peaks at 0.1×shakemult, which
		// is 0.15 right after a valid click.
		float sinshake = Mathf.Sin(latchshake);
		
		latchshake += Time.deltaTime * 70f;
		
		latchobj.transform.localPosition = new Vector3(sinshake * 0.1f * shakemult, 0f, latchzpos);
		
		
		Vector3 mp = Input.mousePosition;
		
		float scx = mp.y / Screen.height;
		float scx2 = mp.x / Screen.width;
	
		if(scx < 0f) {
			scx = 0f;
		} else if(scx > 1f) {
			scx = 1f;
		}
		
		if(scx2 < 0f) {
			scx2 = 0f;
		} else if(scx2 > 1f) {
			scx2 = 1f;
		}
		
		
		// Centres the mouse to -0.5..0.5 on each axis, giving up to ±6 degrees of tilt.
		scx -= 0.5f;
		scx2 -= 0.5f;
		if(latchobj) {
			latchobj.transform.localEulerAngles = new Vector3(scx * -12f, scx2 * 12f, 0f);
		}
	}
	
}
