/*
 * Poses a jointed player puppet from one control value and drives its turning, idle sway and
 * particle effects. Start reads global settings to choose the trombone length and a looping turn
 * tween. It then schedules setTextures a quarter second later, which fetches trombone materials
 * from a sibling object and applies the stored texture and face. startPuppetBob starts two looping
 * tweens that write spinex and bouncey. doPuppetControl reads those fields, together with shaking
 * and outofbreath, to set joint angles, the tube slide position and emission rates. applyFaceTex
 * reads the same flags, so it must be called again whenever they change for the face to follow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HumanPuppetController : MonoBehaviour {

	public bool estudious;
	/// <summary>
	/// Beat rate given to startPuppetBob; each half swing of the sway tween lasts 30/tempo seconds.
	/// </summary>
	private float tempo = 999f;
	/// <summary>
	/// Sway angle written by the bob tween and read by doPuppetControl for pelvis and upper spine
	/// rotation; doPuppetControl zeroes it while out of breath.
	/// </summary>
	private float spinex = -30f;
	/// <summary>
	/// Smoothed slide position in 0..1 that drives the spine, neck, shoulder and arm angles and the
	/// tube distance.
	/// </summary>
	private float normvp = 0.5f;
	/// <summary>
	/// Peak sway angle. startPuppetBob multiplies it in place by 0.07 when chosen_vibe is 1, so
	/// each later call in that vibe shrinks it again.
	/// </summary>
	public float swayamount = 25f;
	
	/// <summary>
	/// Base forward offset of the slide tube; Start sets 1.1 for the short trombone or 3.57 for the
	/// long one, and doPuppetControl adds up to 1.5 on top.
	/// </summary>
	private float tube_distance = 1.1f;
	
	public bool just_testing;
	
	/// <summary>
	/// Replaced in setTextures by the array from TromboneTextureRefs; applyTromboneTexture indexes
	/// it directly for every index except 8.
	/// </summary>
	private Material[] trombmaterials = new Material[8];
	
	
	
	public bool show_rainbow;
	
	public Material head_def;
	public Material head_def_es;
	public Material head_act;
	public Material head_oob;
	public Material costume_alt;
	
	public ParticleSystem p_rings;
	public ParticleSystem p_spit;
	public ParticleSystem p_rainbow;
	
	/// <summary>
	/// Phase for the fast head shake while shaking: it advances 130 radians per second and resets
	/// to zero past 2π.
	/// </summary>
	private float sintimer = 0f;
	/// <summary>
	/// Slower phase for breathing while out of breath, advancing 5 radians per second.
	/// </summary>
	private float sintimer2 = 0f;
	public bool shaking;
	
	/// <summary>
	/// Vertical bob from 0 to swayamount/4; it raises or lowers the parent and squashes the pelvis
	/// on x.
	/// </summary>
	private float bouncey;
	
	
	
	
	public GameObject p_parent;
	public GameObject p_pelvis;
	public GameObject p_spine;
	public GameObject p_spine_upper;
	public GameObject p_neck;
	public GameObject p_leftshoulder;
	public GameObject p_upperarm;
	/// <summary>
	/// Per-rig offset and multiplier added into the upper arm x angle in doPuppetControl; the lower
	/// arm pairs below work the same way on x and z.
	/// </summary>
	public float adj_upperarm;
	public float mult_upperarm;
	public GameObject p_lowerarm;
	public float adj_lowerarm;
	public float mult_lowerarm;
	public float adj_lowerarmZ;
	public float mult_lowerarmZ;
	public GameObject p_tube;
	
	public float vibrato;
	
	/// <summary>
	/// Resting parent height; setTextures overwrites it with the scene value, and the multiplayer
	/// bob moves the puppet down from it.
	/// </summary>
	public float orig_y_pos = -0.4f;
	
	public int numplayers = 1;
	

	// Use this for initialization
	void Start () {
		
		numplayers = GlobalVariables.numplayers;
		
		// Until setTextures runs, trombmaterials holds eight nulls and orig_y_pos keeps its
		// default.
		Invoke("setTextures", 0.25f);		
		

		
		
		// The long trombone stretches the tube 2.75 times on z and moves its base distance out to
		// match.
		if(!GlobalVariables.show_long_trombone) {
		
			tube_distance = 1.1f;
			p_tube.transform.localScale = new Vector3(1f, 1f, 1f);
		
		} else if(GlobalVariables.show_long_trombone) {
		
			tube_distance = 3.57f;
			p_tube.transform.localScale = new Vector3(1f, 1f, 2.75f);
		}
		
		// Test mode bobs at tempo 60 and polls the mouse every 0.02 s through testMovement.
		if(just_testing) {
			startPuppetBob(60f);
			InvokeRepeating("testMovement", 0.5f, 0.02f);
		}
		

		// In single player, vibe 0 swings the parent between 10 and -48 degrees and vibe 1 between
		// -38 and -48, each over 7 s per direction. With more than one player the angle is fixed
		// at -22 and no tween exists.
		if(!just_testing && GlobalVariables.chosen_vibe == 0 && GlobalVariables.numplayers == 1) {
			
			estudious = false;

			
			camera_rotation_tween = LeanTween.value(10f, -48f, 7f).setLoopPingPong().setEase(LeanTweenType.easeInOutQuart).setOnUpdate(
				(float val) => 
				{
					p_parent.transform.localEulerAngles = new Vector3(0f, val, 0f);
				}
			);
			
		} else if(!just_testing && GlobalVariables.chosen_vibe == 1 && GlobalVariables.numplayers == 1) {
		
			estudious = true;
			
			
			camera_rotation_tween = LeanTween.value(-38f, -48f, 7f).setLoopPingPong().setEase(LeanTweenType.easeInOutQuart).setOnUpdate(
				(float val) => 
				{
					p_parent.transform.localEulerAngles = new Vector3(0f, val, 0f);
				}
			);
			
		} else if(GlobalVariables.numplayers > 1) {
			
			camera_rotation_tween = null;
			p_parent.transform.localEulerAngles = new Vector3(0f, -22f, 0f);
			
		}
		
		applyFaceTex();
		
	}
	
	/// <summary>
	/// Kept so playCameraRotationTween can pause and resume the swing; it stays null when no
	/// single-player branch created a tween.
	/// </summary>
	private LTDescr camera_rotation_tween;
	
	public void playCameraRotationTween(bool play) {
	
		if(camera_rotation_tween != null) {
		
			if(play) {
				camera_rotation_tween.resume();
			
			} else {
				camera_rotation_tween.pause();
			
			}
		}
	}
	
	private void setTextures() {
	
		// Records the height the scene gave the parent, for the multiplayer bob in
		// doPuppetControl.
		orig_y_pos = p_parent.transform.localPosition.y;
	
		// Expects the first child of this object's parent to carry TromboneTextureRefs; the array
		// is shared by reference, not copied.
		TromboneTextureRefs trb = base.gameObject.transform.parent.gameObject.transform.GetChild(0).GetComponent<TromboneTextureRefs>();
		
		this.trombmaterials = trb.trombmaterials;
		trb = null;
		
		// Uses the index stored by setTromboneTex, so that call must come before this delayed step
		// to take effect.
		applyTromboneTexture(this.trombone_texture_index);

		
		
		applyFaceTex();
		
	}
	
	public void setVibe(int vibe_index) {
	
		if(vibe_index == 0) {
			estudious = false;
		
		} else {
			estudious = true;
		
		}
		applyFaceTex();
	
	}
	
	public void applyFaceTex() {
		
		// Unity's materials getter returns a copy, so slots are edited here and the whole array is
		// assigned back at the end. Slot 1 is the head: out of breath wins over shaking, which
		// wins over the default or estudious face.
		Material[] mats = bodymesh.materials;
		
		if(outofbreath) {
		
			mats[1] = head_oob;
		
		} else if(shaking) {
		
			mats[1] = head_act;
		
		} else if(!shaking) {
			
			if(!estudious) {
			
				mats[1] = head_def;
			
			} else {
			
				mats[1] = head_def_es;
			
			}
		
		}
		
		// The two holiday tracks also swap slot 0 to the alternate costume.
		if(GlobalVariables.chosen_track == "jinglebells" || GlobalVariables.chosen_track == "silentnight") {
		
			mats[0] = costume_alt;
		
		}
		
		bodymesh.materials = mats;
		mats = null;
		
	}
	
	public void startPuppetBob(float t) {
		
		tempo = t;
		
		if(GlobalVariables.chosen_vibe == 1) {
			swayamount *= 0.07f;
		}

		// The sway runs from -swayamount to swayamount, taking 30/tempo seconds each way; at tempo
		// 120 that is 0.25 s per half swing.
		LeanTween.value(-swayamount, swayamount, 30f/tempo).setLoopPingPong().setEase(LeanTweenType.easeInOutQuad).setOnUpdate(
			(float val) => {
				spinex = val;
			}
		);
		
		// The bounce takes half as long each way, so it completes two up-and-down cycles per full
		// sway cycle.
		LeanTween.value(0f, swayamount / 4f, (30f/tempo) * 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutQuad).setOnUpdate(
			(float val) => {
				bouncey = val;
			}
		);
		
	}
	
	
	
	
	
	public int trombone_texture_index = 0;
	
	/// <summary>
	/// Only stores the index; nothing changes on screen until applyTromboneTexture runs.
	/// </summary>
	public void setTromboneTex(int texindex) {
	
		this.trombone_texture_index = texindex;
	
	}
	
	public void applyTromboneTexture(int texindex) {
		
		// Index 8 takes the custom materials from GlobalVariables. Pattern 0 gives the bell two
		// slots and the tube one; other patterns add custom_material_03 to each.
		if(texindex != 8) {
		
			tubemesh.material = trombmaterials[texindex];
			bellmesh.material = trombmaterials[texindex];
			
			Material[] mats = new Material[bellmesh.materials.Length];
			for(int i = 0; i < bellmesh.materials.Length; i++) {
			
				// For indices below 6, the bell's first slot uses trombmaterials[1]. For example,
				// index 3 on a two-slot bell gives {1, 3}, while index 7 gives {7, 7}.
				if(i == 0 && texindex < 6) {
					mats[i] = trombmaterials[1];
				} else {
					mats[i] = trombmaterials[texindex];
				}
			}
			bellmesh.materials = mats;
			mats = null;
			
		} else {
		
			if(GlobalVariables.localsave.chosen_pattern == 0) {
			
				bellmesh.materials = new Material[2]{GlobalVariables.custom_material_02, GlobalVariables.custom_material_01};
				
				tubemesh.materials = new Material[1]{GlobalVariables.custom_material_01};
				
			} else {
			
				bellmesh.materials = new Material[3]{GlobalVariables.custom_material_02, GlobalVariables.custom_material_01, GlobalVariables.custom_material_03};
				
				tubemesh.materials = new Material[2]{GlobalVariables.custom_material_01, GlobalVariables.custom_material_03};
			
			}
			
		}
		
	}
	
	
	public MeshRenderer bellmesh;
	public MeshRenderer tubemesh;
	
	public SkinnedMeshRenderer bodymesh;
	
	
	/// <summary>
	/// Scales its smoothing and phases by Time.deltaTime, so it expects to be called once per
	/// frame; vp is clamped to -1..1 first.
	/// </summary>
	public void doPuppetControl(float vp) {
		
		if(vp > 1f) {
			vp = 1f;
		
		} else if(vp < -1f) {
			vp = -1f;
		}
		
		if(estudious) {
			// Narrows the range: -1..1 becomes -0.35..0.55.
			vp *= 0.45f;
			vp += 0.1f;
		}
		
		sintimer += Time.deltaTime * 130f;
		if(sintimer > 6.283185307f) {
			sintimer = 0f;
		}
		
		sintimer2 += Time.deltaTime * 5f;
		if(sintimer2 > 6.283185307f) {
			sintimer2 = 0f;
		}
		
		float sinup = 0f;
		
		
		// EmissionModule is a struct interface, so setting rateOverTime on these locals changes
		// the particle systems themselves.
		ParticleSystem.EmissionModule psspitemission = p_spit.emission;
		ParticleSystem.EmissionModule psringsemission = p_rings.emission;
		ParticleSystem.EmissionModule psrainbowemission = p_rainbow.emission;
	
		if(shaking) {
			
			psspitemission.rateOverTime = 20f;
			
			// The reduce-flashing setting leaves rings and rainbow alone, so only spit emits.
			if(!GlobalVariables.localsettings.acc_reduceflashing) {
				psringsemission.rateOverTime = 10f;
				
				if(show_rainbow) {
					psrainbowemission.rateOverTime = 30f;
				}
			}
			
			// Shake amplitude of 0.89 degrees, applied to the neck x angle and the lower arm y
			// angle.
			sinup = Mathf.Sin(sintimer) * 0.89f;
			
		} else if(!shaking) {
		
			psspitemission.rateOverTime = 0f;
		
			psringsemission.rateOverTime = 0f;
			
			if(show_rainbow) {
				psrainbowemission.rateOverTime = 0f;
			}
		
		}
		
		
		
		// Maps -1..1 to 0..1. normvp then closes 10×deltaTime of the gap each frame, about 17% at
		// 60 fps.
		float trombpos = (vp + 1f) * 0.5f;
		normvp += (trombpos - normvp) * Time.deltaTime * 10f;
		
		if(outofbreath) {
			spinex = 0f;
			bouncey = 0f;
			// Compresses normvp into roughly 0.8..0.9 every frame, holding the pose near the high
			// end whatever the input.
			normvp *= 0.1f;
			normvp += 0.8f;
		}
		
		
		
		if(!just_testing) {
			
			// A single player gets a fixed position plus an upward bob. Multiplayer keeps the
			// scene x and z and bobs downward from orig_y_pos.
			if(numplayers == 1) {
				p_parent.transform.localPosition = new Vector3(0.7f, bouncey*0.006f - 0.380f, 1.3f);
				
			} else {
				p_parent.transform.localPosition = new Vector3(p_parent.transform.localPosition.x, orig_y_pos - bouncey*0.006f, p_parent.transform.localPosition.z);
			}
			
		
		}
		
		
		
		
		
		p_pelvis.transform.localEulerAngles = new Vector3(-90f - spinex * 0.04f, spinex * 0.04f, 90f);
		
		p_pelvis.transform.localScale = new Vector3(1f - bouncey * 0.004f, 1f, 1f);

		if(!outofbreath) {
			// Spine z runs from 15 degrees at normvp 0 to -15 at normvp 1.
			p_spine.transform.localEulerAngles = new Vector3(0f, 0f, 15f + normvp * -30f);
			p_spine_upper.transform.localEulerAngles = new Vector3(spinex * 0.35f, spinex * 0.50f, 15f + normvp * -30f);
		} else {
			// Breathing adds up to ±5 degrees on the spine and ±7 on the upper spine.
			float breath = Mathf.Sin(sintimer2);
			
			p_spine.transform.localEulerAngles = new Vector3(0f, 0f, 10f + normvp * -30f + breath * 5f);
			p_spine_upper.transform.localEulerAngles = new Vector3(spinex * 0.35f, spinex * 0.50f, 10f + normvp * -30f + breath * 7f);
		}



		
		if(!outofbreath) {
			p_neck.transform.localEulerAngles = new Vector3(sinup, 0f, 20f + normvp * -40f);
		} else {
			float sininoutofbreath = 0f;
			sinup = 0f;
			p_neck.transform.localEulerAngles = new Vector3(sininoutofbreath, 0f, 20f + normvp * -40f);
		}
		
		p_leftshoulder.transform.localEulerAngles = new Vector3(58f + normvp * -34f, -83.4f, -166.8f);
		
		
		p_upperarm.transform.localEulerAngles = new Vector3(adj_upperarm + 5f - normvp * 5f * mult_upperarm, 35f + normvp * 13f, 23f - 7f * normvp);
		
		
		p_lowerarm.transform.localEulerAngles = new Vector3(17f + adj_lowerarm + normvp * 67f * mult_lowerarm, 90f - 20f * normvp + sinup, 65f + adj_lowerarmZ - normvp * 5f * mult_lowerarmZ);
		
		
		// Tube z goes from tube_distance to tube_distance + 1.5; for the short trombone at normvp
		// 0.5 that is 1.85.
		p_tube.transform.localPosition = new Vector3(0.164f, -0.374f, tube_distance + 1.5f * normvp);
		
	}
	
	public bool outofbreath;
	
	/// <summary>
	/// Zeroes all three emitters, including the rainbow, whatever show_rainbow is set to.
	/// </summary>
	public void stopParticleEffects() {
		ParticleSystem.EmissionModule psspitemission = p_spit.emission;
		ParticleSystem.EmissionModule psringsemission = p_rings.emission;
		ParticleSystem.EmissionModule psrainbowemission = p_rainbow.emission;
	
	
		psspitemission.rateOverTime = 0f;
		
		
		psringsemission.rateOverTime = 0f;
		
		psrainbowemission.rateOverTime = 0f;
		
	}
	
	private void testMovement() {
	
		// Mouse height becomes 0..1 and is then centred and scaled to -1.375..1.375.
		// doPuppetControl clamps that to ±1, so the full range is reached before the screen edges.
		// Input counts only while the left button is held.
		float scx = Input.mousePosition.y / Screen.height;
	
		if(scx < 0f) {
			scx = 0f;
		} else if(scx > 1f) {
			scx = 1f;
		}
		
		
		scx -= 0.5f;
		
		scx *= 2.75f;
		if(Input.GetMouseButton(0)) {
			doPuppetControl(scx);
		}
	}
	
	
}
