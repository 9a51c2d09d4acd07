/*
 * Plays a one-shot summoning sequence that ends by revealing an unlockable. Start hides every
 * piece, and doAnim begins a chain of steps linked by Invoke delays: animpt1, then animpt2 after 3
 * s (which calls showPenta), hidePenta after 5 s, shrinkBall after 5 s, endAnim after 2.01 s and
 * killAnim after 0.75 s, about 15.8 s in all. Each frame, Update reads the shared tick, spinspeed
 * and pcounter fields to flicker the glow and spin the background while the pentagram is active.
 * The reduce-flashing setting replaces the flicker and white bursts with a smooth glow ramp and a
 * slower spin.
 */
using UnityEngine;

public class PentagramEffect : MonoBehaviour
{
	public CardSceneController csc;
	public Animator demonanims1;
	public Animator demonanims2;
	public GameObject pentagram;
	public UnlockableBall ubc;
	public GameObject spinbg;
	private SpriteRenderer spinbgsprite;
	/// <summary>
	/// Set only between showPenta and hidePenta; while it is set and reduce-flashing is off, Update
	/// calls flicker.
	/// </summary>
	private bool tick;
	/// <summary>
	/// Degrees added to the background's z rotation each frame. It is reset to 0 in animpt1 and
	/// lowered every frame, so the spin keeps speeding up.
	/// </summary>
	private float spinspeed;
	private float pcounter;

	public GameObject demonbody2;
	public GameObject demonbody1;
	public SpriteRenderer pglow;
	public SpriteRenderer pshape;
	public SpriteRenderer pentagramburst;
	public ParticleSystem p1;
	public ParticleSystem p2;
	public ParticleSystem ppuff;
	public GameObject ball;
	public GameObject chest;

	// Start is called before the first frame update
	void Start()
    {
    	demonbody2.transform.localPosition = new Vector3(0f, 1.04f, 0f);
    	pshape.color = new Color(1f, 0.5f, 0.5f, 0f);
    	pglow.color = new Color(0f, 0f, 0f, 0f);
    	spinbgsprite = spinbg.GetComponent<SpriteRenderer>();
		spinbgsprite.color = new Color(1f, 0f, 0f, 0f);
    	spinbg.SetActive(false);

    	var em1 = p1.emission;
    	var em2 = p2.emission;
		em1.rateOverTime = 0f;
		em2.rateOverTime = 0f;

		demonbody1.SetActive(false);
		demonbody2.SetActive(false);
		chest.SetActive(false);

		var em3 = ppuff.emission;
		em3.rateOverTime = 0f;

		ball.transform.localPosition = new Vector3(0f, 200f, 0f);
		pentagramburst.color = new Color(1f, 1f, 1f, 0f);
		pentagram.SetActive(false);
    }


    public void doAnim() {
    	animpt1();
    }

   	void animpt1() {

   		spinspeed = 0f;
    	spinbgsprite.color = new Color(1f, 0f, 0f, 0f);
    	spinbg.transform.localPosition = new Vector3(0f, 0f, 0.2f);

    	demonbody1.SetActive(true);
    	pentagram.SetActive(true);

		demonanims1.Play("SummonFace1", 1);

		LeanTween.value(0f, 0.5f, 3f).setEaseInOutQuad().setOnUpdate((float val) => {
			pglow.color = new Color(1f, 0f, 0f, val);
		});

		// The chain's steps are invoked by name strings, so renaming any step method silently
		// breaks the sequence.
		Invoke("animpt2", 3f);
   	}

   	void animpt2() {
   		spinbg.SetActive(true);
   		LeanTween.alpha(spinbg, 0.5f, 10f);
    	demonbody1.SetActive(false);
    	demonbody2.SetActive(true);

    	demonbody2.transform.localPosition = new Vector3(0f, 3.3f, 0f);

    	demonanims2.Play("SummonEyeLift", 1);
		demonanims2.Play("SummonArmRaise", 2);

    	demonbody2.transform.localScale = new Vector3(0.6f, 0.4f, 1f);
    	LeanTween.scaleY(demonbody2, 0.6f, 0.2f).setEaseInOutQuart();

		showPenta();
    	Invoke("hidePenta", 5f);
   	}

   	void showPenta() {
   		pcounter = 0f;
   		tick = true;
   		if (GlobalVariables.localsettings.acc_reduceflashing) {
   			LeanTween.value(0f, 1f, 4f).setEaseInOutQuad().setOnUpdate((float val) => {
				pglow.color = new Color(1f, 0f, 0f, val);
			});
   		}

		// As val runs from 0 to 100, pentagram alpha goes from 0 to 1 and emission goes from 0 to
		// 20 and 0 to 25 particles per second for p1 and p2.
		LeanTween.value(0f, 100f, 4f).setEaseInOutQuad().setOnUpdate((float val) => {
			pshape.color = new Color(1f, 0.5f, 0.5f, val * 0.01f);

			var em4 = p1.emission;
			var em5 = p2.emission;

			em4.rateOverTime = val * 0.2f;
			em5.rateOverTime = val * 0.25f;
		});
   	}

   	void hidePenta() {
   		pentagramburst.transform.localPosition = new Vector3(0f, 0f, 0f);

   		if (!GlobalVariables.localsettings.acc_reduceflashing) {
   			pentagramburst.color = new Color(1f, 1f, 1f, 1f);
   			LeanTween.alpha(pentagramburst.gameObject, 0f, 0.25f);
   		}

   		pcounter = 0f;
   		// tick must be cleared before the glow is zeroed below, otherwise the next Update's
   		// flicker would repaint it. With reduce-flashing on, showPenta's 4 s glow ramp ends before
   		// this 5 s step, so the reset holds.
   		tick = false;

   		// The demon background slides down to -70 when testScreenRatio returns 1610, and to -110
   		// otherwise.
   		if (GlobalVariables.testScreenRatio() == 1610) {
   			LeanTween.moveLocalY(csc.demonbg, -70f, 4f).setEaseInOutQuint();
   		} else {
   			LeanTween.moveLocalY(csc.demonbg, -110f, 4f).setEaseInOutQuint();
   		}
   		

   		LeanTween.moveLocalY(demonbody2, -5f, 4f).setEaseInOutQuint();

    	pshape.color = new Color(0f, 0f, 0f, 0f);
    	pglow.color = new Color(0f, 0f, 0f, 0f);
    	var em1 = p1.emission;
    	var em2 = p2.emission;
		em1.rateOverTime = 0f;
		em2.rateOverTime = 0f;

		ppuff.transform.localPosition = new Vector3(0f, 0f, 0f);
		var em3 = ppuff.emission;
		// 2000 per second for the 0.15 s until stopPuff gives a burst of about 300 particles.
		em3.rateOverTime = 2000f;
		ppuff.Play();
		Invoke("stopPuff", 0.15f);

		ubc.unShrinkBall();
		ball.transform.localPosition = new Vector3(0f, 0f, 0f);
		LeanTween.moveLocalY(spinbg, 4f, 4f).setEaseInOutQuart();
   		LeanTween.moveLocalY(ball, 4f, 4f).setEaseInOutQuart();

   		Invoke("shrinkBall", 5f);
   	}

   	void shrinkBall() {
   		pentagramburst.transform.localPosition = new Vector3(0f, 3.75f, 0f);
   		
   		if (!GlobalVariables.localsettings.acc_reduceflashing) {
   			pentagramburst.color = new Color(1f, 1f, 1f, 1f);
   			LeanTween.alpha(pentagramburst.gameObject, 0f, 0.25f);
   		}
   		
   		LeanTween.alpha(spinbg, 0f, 0.1f);

   		ubc.shrinkBall();
   		ppuff.transform.localPosition = new Vector3(0f, 4f, 0f);
		var em3 = ppuff.emission;
		em3.rateOverTime = 2000f;
		ppuff.Play();
		Invoke("stopPuff", 0.15f);
   		chest.SetActive(true);
   		// The ping-pong rotateZ below never ends on its own, so this clears any loop a previous
   		// run left on the chest.
   		LeanTween.cancel(chest);
   		chest.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
   		chest.transform.localPosition = new Vector3(0f, 4f, -4f);
   		chest.transform.localEulerAngles = new Vector3(0f, 0f, 0f);


   		LeanTween.rotateZ(chest, 45f, 1f).setEaseInOutQuart().setLoopPingPong();
   		LeanTween.rotateAroundLocal(chest, new Vector3(0f, 1f, 0f), 1080f, 2f).setEaseOutQuint();
   		LeanTween.scale(chest, new Vector3(2f, 2f, 2f), 2f).setEaseOutQuint();
   		LeanTween.moveLocalY(chest, 3.4f, 2f).setEaseOutQuint();

   		// Starts just after the 2 s scale, move and spin tweens end, so the exit tweens don't
   		// overlap them.
   		Invoke("endAnim", 2.01f);
   	}

   	void endAnim() {
   		LeanTween.scale(chest, new Vector3(3f, 3f, 3f), 0.3f).setEaseOutQuint();
   		LeanTween.moveLocal(chest, new Vector3(0f, 12f, -4f), 0.3f).setEaseInQuint();
   		LeanTween.rotateAroundLocal(chest, new Vector3(0f, 1f, 0f), 1080f, 0.3f).setEaseInQuint();
   		csc.showUnlockable();
		Invoke("killAnim", 0.75f);
   	}

   	void killAnim() {
   		spinbg.SetActive(false);
   		chest.SetActive(false);
    	demonbody1.SetActive(false);
    	demonbody2.SetActive(false);
    	pentagram.SetActive(false);
   	}

   	void stopPuff() {
   		var em3 = ppuff.emission;
		em3.rateOverTime = 0f;
   	}

    // Update is called once per frame
    void Update()
    {
    	if (tick && !GlobalVariables.localsettings.acc_reduceflashing) {
			flicker();
    	}

    	if (pentagram.activeSelf) {
    		// After the first frame spinspeed is negative, so the background turns one way at a
    		// growing rate. At 60 fps it gains about 0.0063 degrees per frame each frame, or about
    		// 0.00017 with reduce-flashing.
    		spinbg.transform.localEulerAngles = new Vector3(0f, 0f, spinbg.transform.localEulerAngles.z + spinspeed);

    		if (!GlobalVariables.localsettings.acc_reduceflashing) {
    			spinspeed -= Time.deltaTime * 0.38f;
    		} else {
    			spinspeed -= Time.deltaTime * 0.01f;
    		}

    	}
    }

    void flicker() {
    	// pcounter advances 8 units per second along the diagonal of Perlin noise, and its output
    	// of roughly 0 to 1 becomes a red glow alpha of roughly 0 to 0.6.
    	pcounter += Time.deltaTime * 8f;
    	float flickermath = Mathf.PerlinNoise(pcounter, pcounter) * 0.6f;
    	Color newcolor = new Color(1f, 0f, 0f, flickermath);
    	pglow.color = newcolor;
    }
}
