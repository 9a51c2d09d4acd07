/*
 * Runs the character-select screen: it builds button and puppet lookup tables from child objects,
 * applies unlock state from save progression, and restores the previous choices. It then keeps
 * GlobalVariables, its multiplayer slot 0 arrays and localsave in step each time the player picks
 * a character, trombone, sound set, vibe or extra. A single clicktimer field debounces every input
 * path, and values of 100 or more block input until the fade-out finishes loading the next scene.
 * Awake has to run before Start, because Start's chooseTromb may assign the custom materials that
 * loadCustomMats prepares.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharSelectController_new : MonoBehaviour
{
	private void Awake()
	{
		// In dev_mode, save slot 0 and the settings are loaded here so the scene can start without
		// passing through earlier scenes.
		if (this.dev_mode)
		{
			SaverLoader.global_saveindex = 0;
			SaverLoader.loadSavedGame();
			SaverLoader.tryToLoadSettings(false);
		}
		// The custom materials are filled only for champion saves; chooseTromb(8) later puts these
		// materials on the meshes.
		if (GlobalVariables.localsave.progression_trombone_champ)
		{
			this.loadCustomMats();
		}
		this.tromb_workshop.SetActive(false);
		this.fadein_fadeout[0].SetActive(true);
		this.fadein_fadeout[1].SetActive(true);
		// This initial 0.4 s debounce swallows clicks and Return/Escape while the fade-in plays.
		this.clicktimer = 0.4f;
	}

	/// <summary>
	/// Save values are kept as 0–100 and scaled by 0.01, so a stored red of 50 becomes 0.5. The
	/// pattern material (03) is the only one whose alpha is taken from the save.
	/// </summary>
	public void loadCustomMats()
	{
		GlobalVariables.custom_material_01 = this.tromb_workshop_script.tromb_mats[0];
		GlobalVariables.custom_material_02 = this.tromb_workshop_script.tromb_mats[1];
		GlobalVariables.custom_material_03 = this.tromb_workshop_script.tromb_mats[2];
		GlobalVariables.custom_material_01.color = new Color(GlobalVariables.localsave.chosen_custom_color_r * 0.01f, GlobalVariables.localsave.chosen_custom_color_g * 0.01f, GlobalVariables.localsave.chosen_custom_color_b * 0.01f, 1f);
		GlobalVariables.custom_material_01.SetFloat("_Metallic", GlobalVariables.localsave.chosen_custom_color_met * 0.01f);
		GlobalVariables.custom_material_01.SetFloat("_Glossiness", GlobalVariables.localsave.chosen_custom_color_gloss * 0.01f);
		GlobalVariables.custom_material_02.color = new Color(GlobalVariables.localsave.chosen_custom_color2_r * 0.01f, GlobalVariables.localsave.chosen_custom_color2_g * 0.01f, GlobalVariables.localsave.chosen_custom_color2_b * 0.01f, 1f);
		GlobalVariables.custom_material_02.SetFloat("_Metallic", GlobalVariables.localsave.chosen_custom_color2_met * 0.01f);
		GlobalVariables.custom_material_02.SetFloat("_Glossiness", GlobalVariables.localsave.chosen_custom_color2_gloss * 0.01f);
		GlobalVariables.custom_material_03.color = new Color(GlobalVariables.localsave.chosen_pattern_color_r * 0.01f, GlobalVariables.localsave.chosen_pattern_color_g * 0.01f, GlobalVariables.localsave.chosen_pattern_color_b * 0.01f, GlobalVariables.localsave.chosen_pattern_color_a * 0.01f);
		GlobalVariables.custom_material_03.SetFloat("_Metallic", GlobalVariables.localsave.chosen_pattern_color_met * 0.01f);
		GlobalVariables.custom_material_03.SetFloat("_Glossiness", GlobalVariables.localsave.chosen_pattern_color_gloss * 0.01f);
		// chosen_pattern is 1-based and 0 means no pattern, so pattern 3 uses tromb_texes[2]. The
		// texture is cleared for 0 so a pattern chosen earlier doesn't linger.
		if (GlobalVariables.localsave.chosen_pattern > 0)
		{
			GlobalVariables.custom_material_03.SetTexture("_MainTex", this.tromb_workshop_script.tromb_texes[GlobalVariables.localsave.chosen_pattern - 1]);
			// The same scale goes on both axes, so the pattern tiles evenly.
			GlobalVariables.custom_material_03.mainTextureScale = new Vector2(GlobalVariables.localsave.chosen_pattern_color_scale, GlobalVariables.localsave.chosen_pattern_color_scale);
			return;
		}
		GlobalVariables.custom_material_03.SetTexture("_MainTex", null);
	}

	/// <summary>
	/// Repeats the custom branch of chooseTromb without the pop animation or the label update. Mesh
	/// 0 gets the pattern material as a second slot only when a pattern is set.
	/// </summary>
	public void reApplyCustomTromboneMaterials()
	{
		if (GlobalVariables.localsave.chosen_pattern > 0)
		{
			this.trombone_meshes[0].materials = new Material[]
			{
				GlobalVariables.custom_material_01,
				GlobalVariables.custom_material_03
			};
		}
		else
		{
			this.trombone_meshes[0].materials = new Material[]
			{
				GlobalVariables.custom_material_01
			};
		}
		this.trombone_meshes[1].materials = new Material[]
		{
			GlobalVariables.custom_material_02
		};
	}

	public void hoverOKBtn(bool is_hovering)
	{
		// clickOk and clickBack set clicktimer to 999, so this check stops hover animations once
		// leaving has begun.
		if (this.clicktimer >= 100f)
		{
			return;
		}
		if (is_hovering)
		{
			this.playSfx(3);
			// The negative X scale mirrors elements 0 and 1. Hovering and unhovering only change
			// the magnitude.
			LeanTween.scale(this.ok_btn_elements[0], new Vector3(-1.08f, 1.08f, 1f), 0.12f).setEaseOutQuart();
			LeanTween.scale(this.ok_btn_elements[1], new Vector3(-0.91f, 0.91f, 1f), 0.12f).setEaseOutQuart();
			LeanTween.scale(this.ok_btn_elements[2], new Vector3(0.9f, 0.9f, 1f), 0.12f).setEaseOutQuart();
			return;
		}
		LeanTween.scale(this.ok_btn_elements[0], new Vector3(-1.02f, 1.02f, 1f), 0.12f).setEaseInQuart();
		LeanTween.scale(this.ok_btn_elements[1], new Vector3(-0.9f, 0.9f, 1f), 0.12f).setEaseInQuart();
		LeanTween.scale(this.ok_btn_elements[2], new Vector3(0.8f, 0.8f, 1f), 0.12f).setEaseInQuart();
	}

	private void Start()
	{
		// The order of all_sfx follows the AudioSource components on sfx_objs, and playSfx indices
		// point into it.
		this.all_sfx = this.sfx_objs.GetComponents<AudioSource>();
		LeanTween.scaleY(this.fadein_fadeout[0], 0.0001f, 0.3f).setEaseInOutQuart();
		// The slower 0.5 s horizontal tween is the one that deactivates both fade panels when it
		// finishes.
		LeanTween.scaleX(this.fadein_fadeout[1], 0.0001f, 0.5f).setEaseInOutQuart().setOnComplete(new Action(this.hideFadeCanvas));
		this.locked_color.alpha = 0f;
		// Background pieces 0 and 4 turn in opposite directions, one turn per 60 s, looping
		// forever.
		LeanTween.rotateAroundLocal(this.bgobjs[0], new Vector3(0f, 0f, 1f), -360f, 60f).setEaseLinear().setLoopClamp();
		LeanTween.rotateAroundLocal(this.bgobjs[4], new Vector3(0f, 0f, 1f), 360f, 60f).setEaseLinear().setLoopClamp();
		if (GlobalVariables.classroom_mode)
		{
			this.bgobjs[3].transform.GetComponent<UnityEngine.UI.Text>().text = "YOUR CHARACTER";
			this.bgobjs[3].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "YOUR CHARACTER";
		}
		// Both title pieces are put above their resting place first, so the moveLocalY tweens drop
		// them in.
		this.bgobjs[2].transform.localPosition = new Vector3(135f, 250f, 0f);
		this.bgobjs[3].transform.localPosition = new Vector3(-41f, 250f, 0f);
		LeanTween.moveLocalY(this.bgobjs[2], 3f, 0.75f).setDelay(0.15f).setEaseOutQuart();
		LeanTween.moveLocalY(this.bgobjs[3], -78f, 0.75f).setEaseOutQuart();
		LeanTween.scale(this.bgobjs[2], new Vector3(0.94f, 0.94f, 1f), 1f).setLoopPingPong().setEaseInOutQuart();
		LeanTween.scale(this.bgobjs[3], new Vector3(0.94f, 0.94f, 1f), 1f).setDelay(0.4f).setLoopPingPong().setEaseInOutQuart();
		// After Shuffle, HappyIdle is put at index 0. Since animation_index starts at 0, the first
		// chooseChar call plays HappyIdle and later calls cycle through the other 10.
		this.animations.Shuffle<string>();
		this.animations.Insert(0, "HappyIdle");
		// Every character button is unlocked here, and initializeLocks then locks the ones the
		// save hasn't earned.
		for (int i = 0; i < 10; i++)
		{
			this.all_puppets_gameobjects[i] = this.puppets_container.transform.GetChild(i).gameObject;
			this.all_puppets_animators[i] = this.puppets_container.transform.GetChild(i).GetComponent<Animator>();
			this.all_puppets_animators[i].enabled = false;
			this.all_char_button_controllers[i] = this.all_char_buttons_container.transform.GetChild(i).GetComponent<CharSelectButtonController>();
			this.all_char_button_controllers[i].unlockBtn();
		}
		for (int j = 0; j < 8; j++)
		{
			this.all_tromb_button_controllers[j] = this.all_tromb_buttons_container.transform.GetChild(j).GetComponent<CharSelectButtonController>();
			this.all_tromb_button_controllers[j].deselectBtn();
			this.all_tromb_button_controllers[j].unlockBtn();
		}
		// Array slot 8 (the custom trombone) is filled from child 9, and child 8 isn't read. Slot
		// 9 of the array stays empty, and chooseTromb only loops over 0–8.
		this.all_tromb_button_controllers[8] = this.all_tromb_buttons_container.transform.GetChild(9).GetComponent<CharSelectButtonController>();
		this.all_tromb_button_controllers[8].deselectBtn();
		this.all_tromb_button_controllers[8].unlockBtn();
		for (int k = 0; k < 6; k++)
		{
			this.all_sfx_buttons[k] = this.all_sfx_buttons_container.transform.GetChild(k).GetComponent<CharSelectButtonController>();
			this.all_sfx_buttons[k].deselectBtn();
			this.all_sfx_buttons[k].unlockBtn();
		}
		// Extra 0 appears if card 36 has been collected 10 or more times or has any gold copy.
		// When it is hidden its selection is cleared.
		if (GlobalVariables.localsave.cardcollectionstatus[36] >= 10 || GlobalVariables.localsave.cardcollectionstatus_gold[36] > 0)
		{
			this.all_extras_buttons[0].gameObject.SetActive(true);
			this.all_extras_buttons[0].selectBtn(GlobalVariables.show_toot_rainbow);
		}
		else
		{
			this.all_extras_buttons[0].selectBtn(false);
			this.all_extras_buttons[0].gameObject.SetActive(false);
		}
		if (GlobalVariables.localsave.progression_trombone_champ)
		{
			this.all_extras_buttons[1].gameObject.SetActive(true);
			this.all_extras_buttons[1].selectBtn(GlobalVariables.show_long_trombone);
			this.workshopbuttons[0].SetActive(false);
			this.workshopbuttons[1].SetActive(true);
		}
		else
		{
			this.all_extras_buttons[1].selectBtn(false);
			this.all_extras_buttons[1].gameObject.SetActive(false);
			this.workshopbuttons[0].SetActive(false);
			this.workshopbuttons[1].SetActive(false);
		}
		// When only extra 1 is visible, it is moved to a fixed position.
		if (!this.all_extras_buttons[0].gameObject.activeSelf && this.all_extras_buttons[1].gameObject.activeSelf)
		{
			this.all_extras_buttons[1].gameObject.transform.localPosition = new Vector3(275f, -420f, -50f);
		}
		this.initializeLocks();
		// Both music tracks start together. crossfadeMusic later switches between them by volume
		// alone.
		if (GlobalVariables.menu_music)
		{
			this.music_audsource[0].Play();
			this.music_audsource[1].Play();
		}
		// Each restored selection is marked on its button and then applied through the choose
		// method, which rewrites the globals with the same value and sets up the puppet, the
		// trombone and the labels.
		this.all_char_button_controllers[GlobalVariables.chosen_character].selectBtn();
		this.chooseChar(GlobalVariables.chosen_character);
		this.all_tromb_button_controllers[GlobalVariables.chosen_trombone].selectBtn();
		this.chooseTromb(GlobalVariables.chosen_trombone);
		this.all_sfx_buttons[GlobalVariables.chosen_soundset].selectBtn();
		this.chooseSoundPack(GlobalVariables.chosen_soundset);
		if (GlobalVariables.chosen_vibe == 0)
		{
			this.all_vibe_buttons[0].selectBtn(true);
			this.all_vibe_buttons[1].selectBtn(false);
			return;
		}
		this.all_vibe_buttons[0].selectBtn(false);
		this.all_vibe_buttons[1].selectBtn(true);
	}

	/// <summary>
	/// Over 0.5 s, entering the workshop fades track 0 from 1 to 0 and track 1 from 0 to 0.4;
	/// leaving reverses both. The tweens start from fixed values, not from the current volumes.
	/// </summary>
	public void crossfadeMusic(bool workshop)
	{
		if (workshop)
		{
			LeanTween.value(1f, 0f, 0.5f).setEaseLinear().setOnUpdate(delegate(float val)
			{
				this.music_audsource[0].volume = val;
			});
			LeanTween.value(0f, 0.4f, 0.5f).setEaseLinear().setOnUpdate(delegate(float val)
			{
				this.music_audsource[1].volume = val;
			});
			return;
		}
		LeanTween.value(0f, 1f, 0.5f).setEaseLinear().setOnUpdate(delegate(float val)
		{
			this.music_audsource[0].volume = val;
		});
		LeanTween.value(0.4f, 0f, 0.5f).setEaseLinear().setOnUpdate(delegate(float val)
		{
			this.music_audsource[1].volume = val;
		});
	}

	public void showTrombWorkshop()
	{
		// Ignored while the workshop is already open or during the debounce.
		if (this.tromb_workshop.activeSelf || this.clicktimer > 0f)
		{
			return;
		}
		this.clicktimer = 0.25f;
		this.playSfx(0);
		this.crossfadeMusic(true);
		this.tromb_workshop.SetActive(true);
		// The workshop's materials are loaded before its window is shown.
		this.tromb_workshop_script.loadMaterials();
		this.tromb_workshop_script.showWindow();
	}

	public void playSfx(int sfx_index)
	{
		this.all_sfx[sfx_index].Play();
	}

	public void clickOk()
	{
		if (this.clicktimer > 0f)
		{
			return;
		}
		// 999 is above the hoverOKBtn limit of 100, and Update would need about 999 s to count it
		// down, so input is blocked until the scene changes.
		this.clicktimer = 999f;
		this.music_audsource[0].Stop();
		this.music_audsource[1].Stop();
		this.playSfx(1);
		LeanTween.scaleY(this.ok_btn_elements[0], 0.0001f, 0.11f).setEaseLinear();
		LeanTween.scaleY(this.ok_btn_elements[3], 0.0001f, 0.11f).setEaseLinear();
		LeanTween.moveLocalX(this.ok_btn_elements[1], 500f, 0.19f).setEaseInQuart();
		LeanTween.moveLocalX(this.ok_btn_elements[2], 500f, 0.11f).setEaseInQuart();
		// Only the "freeplay" and "einefinal" destinations go straight to gameplay; every other
		// value goes through level select first.
		if (GlobalVariables.scene_destination == "freeplay" || GlobalVariables.scene_destination == "einefinal")
		{
			this.scenetarget = "gameplay";
		}
		else
		{
			this.scenetarget = "levelselect";
		}
		// The scene loads from doFadeOut's completion callback, so scenetarget has to be set
		// before this call.
		this.doFadeOut();
	}

	private void initializeLocks()
	{
		// Trombones 1–7 are locked first and then 0 to progression_demon_sets are unlocked; a
		// value of 2 unlocks 0, 1 and 2. Slots 0 and 8 are never locked here.
		for (int i = 1; i < 8; i++)
		{
			this.all_tromb_button_controllers[i].lockBtn();
		}
		for (int j = 0; j < GlobalVariables.localsave.progression_demon_sets + 1; j++)
		{
			this.all_tromb_button_controllers[j].unlockBtn();
		}
		// Characters 8 and 9 and sound sets 2–5 each unlock at a progression threshold. Characters
		// 0–7 and sound sets 0–1 keep the unlocked state Start gave them.
		if (GlobalVariables.localsave.progression_treble_awakenings > 0)
		{
			this.all_char_button_controllers[8].unlockBtn();
		}
		else
		{
			this.all_char_button_controllers[8].lockBtn();
		}
		if (GlobalVariables.localsave.progression_bass_awakenings > 2)
		{
			this.all_char_button_controllers[9].unlockBtn();
		}
		else
		{
			this.all_char_button_controllers[9].lockBtn();
		}
		if (GlobalVariables.localsave.progression_treble_awakenings > 1)
		{
			this.all_sfx_buttons[2].unlockBtn();
		}
		else
		{
			this.all_sfx_buttons[2].lockBtn();
		}
		if (GlobalVariables.localsave.progression_treble_awakenings > 2)
		{
			this.all_sfx_buttons[3].unlockBtn();
		}
		else
		{
			this.all_sfx_buttons[3].lockBtn();
		}
		if (GlobalVariables.localsave.progression_bass_awakenings > 0)
		{
			this.all_sfx_buttons[4].unlockBtn();
		}
		else
		{
			this.all_sfx_buttons[4].lockBtn();
		}
		if (GlobalVariables.localsave.progression_bass_awakenings > 1)
		{
			this.all_sfx_buttons[5].unlockBtn();
			return;
		}
		this.all_sfx_buttons[5].lockBtn();
	}

	private void hideFadeCanvas()
	{
		this.fadein_fadeout[0].SetActive(false);
		this.fadein_fadeout[1].SetActive(false);
	}

	public void clickVibeButton(int vibe_index)
	{
		// Clicks on the vibe that is already selected are ignored. After this return the clicked
		// vibe is unselected, so for index 0 or 1 exactly one of the branches below runs.
		if (this.clicktimer > 0f || this.all_vibe_buttons[vibe_index].is_selected)
		{
			return;
		}
		this.playSfx(0);
		// The choice is written to the session global, the multiplayer slot 0 and the save
		// together, like the other choose paths.
		GlobalVariables.chosen_vibe = vibe_index;
		GlobalVariables.chosen_vibe_mp[0] = vibe_index;
		GlobalVariables.localsave.chosen_vibe = vibe_index;
		this.addClickTimer();
		this.screenShake(3f);
		if (vibe_index == 0 && !this.all_vibe_buttons[0].is_selected)
		{
			this.all_vibe_buttons[0].selectBtn(true);
			this.all_vibe_buttons[1].selectBtn(false);
			return;
		}
		if (vibe_index == 1 && !this.all_vibe_buttons[1].is_selected)
		{
			this.all_vibe_buttons[0].selectBtn(false);
			this.all_vibe_buttons[1].selectBtn(true);
		}
	}

	/// <summary>
	/// Toggles the clicked extra. The button's selection and its GlobalVariables flag are always
	/// flipped together. Both branches need the debounce to have expired.
	/// </summary>
	public void clickExtraButton(int button_index)
	{
		if (!this.all_extras_buttons[button_index].is_selected && this.clicktimer <= 0f)
		{
			this.playSfx(0);
			this.addClickTimer();
			this.screenShake(-1f);
			this.all_extras_buttons[button_index].selectBtn(true);
			if (button_index == 0)
			{
				GlobalVariables.show_toot_rainbow = true;
				return;
			}
			if (button_index == 1)
			{
				GlobalVariables.show_long_trombone = true;
				return;
			}
		}
		else if (this.all_extras_buttons[button_index].is_selected && this.clicktimer <= 0f)
		{
			this.playSfx(0);
			this.addClickTimer();
			this.screenShake(-1f);
			this.all_extras_buttons[button_index].selectBtn(false);
			if (button_index == 0)
			{
				GlobalVariables.show_toot_rainbow = false;
				return;
			}
			if (button_index == 1)
			{
				GlobalVariables.show_long_trombone = false;
				return;
			}
		}
	}

	public void clickCharButton(int btn_index)
	{
		// Clicking the already chosen, unlocked character does nothing. Clicking a locked one
		// gives a strong 20° shake, the locked sound and a red flash instead of selecting it.
		if (this.clicktimer <= 0f && btn_index != this.chosen_puppet && !this.all_char_button_controllers[btn_index].locked)
		{
			this.playSfx(0);
			this.addClickTimer();
			this.screenShake(3f);
			this.chooseChar(btn_index);
			return;
		}
		if (this.clicktimer <= 0f && this.all_char_button_controllers[btn_index].locked)
		{
			this.addClickTimer();
			this.screenShake(20f);
			this.doLockedEffect();
		}
	}

	public void clickTrombButton(int whichcolor)
	{
		if (this.clicktimer <= 0f && whichcolor != this.chosen_color && !this.all_tromb_button_controllers[whichcolor].locked)
		{
			this.playSfx(0);
			this.addClickTimer();
			// A negative shake tilts the background the other way from character clicks.
			this.screenShake(-3f);
			this.chooseTromb(whichcolor);
			return;
		}
		if (this.clicktimer <= 0f && this.all_tromb_button_controllers[whichcolor].locked)
		{
			this.addClickTimer();
			this.screenShake(20f);
			this.doLockedEffect();
		}
	}

	/// <summary>
	/// The locked sound always plays, but the flash is skipped under the reduce-flashing setting.
	/// The flash jumps to 0.3 alpha and fades to 0 over 0.25 s.
	/// </summary>
	public void doLockedEffect()
	{
		this.playSfx(2);
		if (!GlobalVariables.localsettings.acc_reduceflashing)
		{
			this.locked_color.alpha = 0.3f;
			LeanTween.alphaCanvas(this.locked_color, 0f, 0.25f).setEaseInOutQuad();
		}
	}

	public void clickBack()
	{
		if (this.clicktimer > 0f)
		{
			return;
		}
		// Same exit lock as clickOk; this path always returns to "home" with back sound 4.
		this.clicktimer = 999f;
		this.scenetarget = "home";
		this.music_audsource[0].Stop();
		this.music_audsource[1].Stop();
		this.playSfx(4);
		this.doFadeOut();
	}

	public void hoverBack(bool is_hovering)
	{
		if (is_hovering)
		{
			this.playSfx(3);
			LeanTween.scale(this.bgobjs[5], new Vector3(0.75f, 0.8f, 1f), 0.12f).setEaseOutQuart();
			return;
		}
		LeanTween.scale(this.bgobjs[5], new Vector3(0.7f, 0.7f, 1f), 0.12f).setEaseOutQuart();
	}

	/// <summary>
	/// Pending tweens on the fade panels are cancelled, including Start's fade-in and its
	/// hideFadeCanvas callback if they are still running. This keeps them from working against the
	/// cover or hiding it. The vertical tween finishes last, at 0.1 + 0.4 = 0.5 s, and triggers the
	/// load.
	/// </summary>
	private void doFadeOut()
	{
		this.fadein_fadeout[0].SetActive(true);
		this.fadein_fadeout[1].SetActive(true);
		LeanTween.cancel(this.fadein_fadeout[1]);
		LeanTween.cancel(this.fadein_fadeout[0]);
		LeanTween.scaleX(this.fadein_fadeout[1], 1.75f, 0.3f).setDelay(0.1f).setEaseInOutQuart();
		LeanTween.scaleY(this.fadein_fadeout[0], 1.9f, 0.4f).setDelay(0.1f).setEaseInOutQuart().setOnComplete(new Action(this.loadNextScene));
	}

	private void loadNextScene()
	{
		SceneManager.LoadScene(this.scenetarget);
	}

	public void clickSfxButton(int sfx_choice)
	{
		if (this.clicktimer > 0f)
		{
			return;
		}
		if (this.chosen_soundpack != sfx_choice && !this.all_sfx_buttons[sfx_choice].locked)
		{
			this.playSfx(0);
			this.addClickTimer();
			this.screenShake(-3f);
			this.chooseSoundPack(sfx_choice);
			return;
		}
		// A locked sound set gives the locked feedback even if it is the current choice. The
		// current, unlocked set does nothing.
		if (this.all_sfx_buttons[sfx_choice].locked)
		{
			this.addClickTimer();
			this.screenShake(-20f);
			this.doLockedEffect();
		}
	}

	/// <summary>
	/// Redraws the trombone label for slot 8, so a newly entered custom name shows up.
	/// </summary>
	public void refreshCustomTrombLabel()
	{
		this.showLabel(this.tromb_names, 8);
	}

	/// <summary>
	/// Which label to fill is chosen by comparing the reference to the list, not its contents, so
	/// only the char_names and tromb_names fields themselves match. Any other list leaves label_obj
	/// null, and nothing is animated.
	/// </summary>
	private void showLabel(List<string> labels, int chosen_index)
	{
		GameObject label_obj = null;
		if (labels == this.char_names)
		{
			this.text_labels[0].text = this.char_names[chosen_index];
			this.text_labels[1].text = this.char_names[chosen_index];
			label_obj = this.text_label_gameobjects[0];
		}
		else if (labels == this.tromb_names)
		{
			// The "Custom" entry shows the player's saved custom name instead of its list text.
			if (this.tromb_names[chosen_index] != "Custom")
			{
				this.text_labels[2].text = this.tromb_names[chosen_index];
				this.text_labels[3].text = this.tromb_names[chosen_index];
			}
			else
			{
				this.text_labels[2].text = GlobalVariables.localsave.custom_tromb_name;
				this.text_labels[3].text = GlobalVariables.localsave.custom_tromb_name;
			}
			label_obj = this.text_label_gameobjects[1];
		}
		if (label_obj != null)
		{
			// The label starts squashed (0.5 wide, 5 tall) and springs back to 1 with an
			// overshoot, giving a pop.
			label_obj.transform.localScale = new Vector3(0.5f, 5f, 1f);
			LeanTween.scale(label_obj, new Vector3(1f, 1f, 1f), 0.15f).setEaseOutBack();
			if (labels == this.char_names)
			{
				// The integer Random.Range has an exclusive upper bound, so the start tilt is −60
				// to 59 degrees before it eases to −10 (characters) or 5 (trombones).
				label_obj.transform.localEulerAngles = new Vector3(-25f, 25f, UnityEngine.Random.Range(-60, 60));
				LeanTween.rotateZ(label_obj, -10f, 0.15f).setEaseOutQuart();
			}
			else if (labels == this.tromb_names)
			{
				label_obj.transform.localEulerAngles = new Vector3(25f, 25f, UnityEngine.Random.Range(-60, 60));
				LeanTween.rotateZ(label_obj, 5f, 0.15f).setEaseOutQuart();
			}
		}
	}

	private void chooseChar(int puppet_choice)
	{
		this.chosen_puppet = puppet_choice;
		GlobalVariables.chosen_character = puppet_choice;
		GlobalVariables.chosen_characters_mp[0] = puppet_choice;
		GlobalVariables.localsave.chosen_character = puppet_choice;
		this.showLabel(this.char_names, puppet_choice);
		for (int i = 0; i < 10; i++)
		{
			if (i != this.chosen_puppet)
			{
				this.all_char_button_controllers[i].deselectBtn();
			}
		}
		this.all_char_button_controllers[this.chosen_puppet].selectBtn();
		// Every puppet and animator is turned off before only the chosen one is turned on, so
		// switching never leaves two visible.
		for (int j = 0; j < 10; j++)
		{
			this.all_puppets_gameobjects[j].SetActive(false);
			this.all_puppets_animators[j].enabled = false;
		}
		GameObject puppet = this.all_puppets_gameobjects[puppet_choice];
		puppet.SetActive(true);
		// The puppet starts tipped 90° back and flattened to 0.25 on Y, then rises upright while
		// it stretches to 2 with an overshoot.
		puppet.transform.localEulerAngles = new Vector3(-90f, -45f, 0f);
		puppet.transform.localScale = new Vector3(2f, 0.25f, 2f);
		LeanTween.rotateX(puppet, 0f, 0.5f).setEaseOutQuart();
		LeanTween.scaleY(puppet, 2f, 0.35f).setEaseOutBack();
		this.all_puppets_animators[puppet_choice].enabled = true;
		this.all_puppets_animators[puppet_choice].Play(this.animations[this.animation_index]);
		// With 11 animation names, index 10 is followed by 0, so repeated picks cycle through the
		// list.
		this.animation_index++;
		if (this.animation_index >= this.animations.Count)
		{
			this.animation_index = 0;
		}
	}

	private void chooseSoundPack(int sfx_choice)
	{
		this.chosen_soundpack = sfx_choice;
		GlobalVariables.chosen_soundset = sfx_choice;
		GlobalVariables.chosen_soundset_mp[0] = sfx_choice;
		GlobalVariables.localsave.chosen_soundset = sfx_choice;
		// Loops over all 6 sound buttons, matching the size of all_sfx_buttons.
		for (int i = 0; i < 6; i++)
		{
			if (i != this.chosen_soundpack)
			{
				this.all_sfx_buttons[i].deselectBtn();
			}
		}
		this.all_sfx_buttons[this.chosen_soundpack].selectBtn();
	}

	/// <summary>
	/// shakeamount is the starting Z tilt in degrees of background piece 1, and its sign gives the
	/// direction. It eases back to 0 over 0.15 s and is skipped under reduce flashing.
	/// </summary>
	private void screenShake(float shakeamount)
	{
		if (!GlobalVariables.localsettings.acc_reduceflashing)
		{
			this.bgobjs[1].transform.localEulerAngles = new Vector3(1f, 1f, shakeamount);
			LeanTween.rotateZ(this.bgobjs[1], 0f, 0.15f).setEaseOutQuart();
		}
	}

	private void chooseTromb(int tromb_choice)
	{
		this.chosen_color = tromb_choice;
		GlobalVariables.chosen_trombone = tromb_choice;
		GlobalVariables.chosen_trombone_mp[0] = tromb_choice;
		GlobalVariables.localsave.chosen_trombone = tromb_choice;
		this.showLabel(this.tromb_names, tromb_choice);
		for (int i = 0; i < 9; i++)
		{
			if (i != this.chosen_color)
			{
				this.all_tromb_button_controllers[i].deselectBtn();
			}
		}
		this.all_tromb_button_controllers[this.chosen_color].selectBtn();
		// The spin restarts from 0 and any running pop tween is cancelled, so quick reselections
		// always replay the full entrance from z −5 and a Z scale of 0.05.
		this.tromb_rotation = 0f;
		LeanTween.cancel(this.tromb_object);
		this.tromb_object.transform.localPosition = new Vector3(0f, 0f, -5f);
		this.tromb_object.transform.localScale = new Vector3(1f, 1f, 0.05f);
		LeanTween.moveLocalZ(this.tromb_object, 0f, 0.4f).setEaseOutBack();
		LeanTween.scaleZ(this.tromb_object, 1f, 0.4f).setEaseOutBack();
		// Slots 0–7 use the preset materials and hide workshop button 0. Slot 8 uses the shared
		// custom materials and shows it.
		if (tromb_choice != 8)
		{
			this.workshopbuttons[0].SetActive(false);
			this.trombone_meshes[0].materials = new Material[]
			{
				this.tromb_materials[tromb_choice]
			};
			// Slots 0–5 share tromb_materials[1] on the second mesh; choice 3, for example, gives
			// mesh 0 material 3 and mesh 1 material 1. Slots 6 and 7 use their own material on
			// both meshes.
			if (tromb_choice < 6)
			{
				this.trombone_meshes[1].materials = new Material[]
				{
					this.tromb_materials[1]
				};
			}
			if (tromb_choice == 6 || tromb_choice == 7)
			{
				this.trombone_meshes[1].materials = new Material[]
				{
					this.tromb_materials[tromb_choice]
				};
				return;
			}
		}
		else
		{
			this.workshopbuttons[0].SetActive(true);
			if (GlobalVariables.localsave.chosen_pattern > 0)
			{
				this.trombone_meshes[0].materials = new Material[]
				{
					GlobalVariables.custom_material_01,
					GlobalVariables.custom_material_03
				};
			}
			else
			{
				this.trombone_meshes[0].materials = new Material[]
				{
					GlobalVariables.custom_material_01
				};
			}
			this.trombone_meshes[1].materials = new Material[]
			{
				GlobalVariables.custom_material_02
			};
		}
	}

	/// <summary>
	/// Every normal selection click uses this 0.25 s debounce.
	/// </summary>
	private void addClickTimer()
	{
		this.clicktimer = 0.25f;
	}

	private void Update()
	{
		// While the timer counts down, keyboard input is ignored. The timer is never cleared, so
		// after a click it goes slightly below zero and stays there.
		if (this.clicktimer > 0f)
		{
			this.clicktimer -= Time.deltaTime;
		}
		else if (this.clicktimer <= 0f)
		{
			if (Input.GetKeyDown(KeyCode.Return))
			{
				// Return and Escape go to the workshop while it is open, with longer lockouts
				// (0.45 s and 0.75 s) for its save and cancel exits; otherwise they act as OK and
				// Back.
				if (this.tromb_workshop.activeSelf)
				{
					this.clicktimer = 0.45f;
					this.tromb_workshop_script.saveAndExit();
				}
				else
				{
					this.clickOk();
				}
			}
			else if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (this.tromb_workshop.activeSelf)
				{
					this.clicktimer = 0.75f;
					this.tromb_workshop_script.cancelAndExit();
				}
				else
				{
					this.clickBack();
				}
			}
		}
		// The trombone turns 40° per second, one turn every 9 s, and the angle goes back to 0 once
		// it passes 360.
		this.tromb_object.transform.localEulerAngles = new Vector3(0f, 0f, this.tromb_rotation);
		this.tromb_rotation += Time.deltaTime * 40f;
		if (this.tromb_rotation > 360f)
		{
			this.tromb_rotation = 0f;
		}
	}

	public CharSelectController_new()
	{
	}

	public bool dev_mode;

	/// <summary>
	/// Scene name that loadNextScene opens; clickOk and clickBack set it before the fade.
	/// </summary>
	private string scenetarget = "home";

	/// <summary>
	/// Indices used here: 0 and 4 spin, 1 shakes, 2 and 3 are the animated title pieces, and 5 is
	/// the back button.
	/// </summary>
	public GameObject[] bgobjs;

	public GameObject sfx_objs;

	private AudioSource[] all_sfx;

	public AudioSource[] music_audsource;

	public GameObject puppets_container;

	private GameObject[] all_puppets_gameobjects = new GameObject[10];

	private Animator[] all_puppets_animators = new Animator[10];

	public CanvasGroup locked_color;

	public GameObject all_char_buttons_container;

	private CharSelectButtonController[] all_char_button_controllers = new CharSelectButtonController[10];

	public GameObject all_tromb_buttons_container;

	/// <summary>
	/// Ten slots, of which 0–8 are filled in Start; slot 8 is the custom trombone.
	/// </summary>
	private CharSelectButtonController[] all_tromb_button_controllers = new CharSelectButtonController[10];

	public GameObject all_sfx_buttons_container;

	private CharSelectButtonController[] all_sfx_buttons = new CharSelectButtonController[6];

	/// <summary>
	/// Element 0 is shown only while the custom trombone is selected. Element 1 is shown for saves
	/// with progression_trombone_champ.
	/// </summary>
	[SerializeField]
	private GameObject[] workshopbuttons = new GameObject[2];

	public CharSelectCheckboxController[] all_vibe_buttons = new CharSelectCheckboxController[2];

	public CharSelectCheckboxController[] all_extras_buttons = new CharSelectCheckboxController[2];

	/// <summary>
	/// The chosen_ fields hold the current picks so that re-clicking the same button can be
	/// ignored.
	/// </summary>
	private int chosen_puppet = 0;

	private int chosen_color;

	private int chosen_soundpack;

	public UnityEngine.UI.Text[] text_labels;

	public GameObject[] text_label_gameobjects;

	private List<string> char_names = new List<string>
	{
		"Appaloosa",
		"Beezerly",
		"Kaizyle II",
		"Trixiebell",
		"Meldor",
		"Jermajesty",
		"Horn Lord",
		"Soda",
		"Polygon",
		"Servant of Babi"
	};

	/// <summary>
	/// The order matches the trombone button slots, and index 8 must stay "Custom" for showLabel's
	/// name swap and chooseTromb's custom branch.
	/// </summary>
	private List<string> tromb_names = new List<string>
	{
		"Brass",
		"Silver",
		"Red",
		"Blue",
		"Green",
		"Pink",
		"Polygon",
		"Champ",
		"Custom"
	};

	public GameObject tromb_object;

	private float tromb_rotation;

	/// <summary>
	/// Greater than 0 blocks input. 0.25 to 0.75 are short debounces, and 999 locks input until the
	/// scene changes.
	/// </summary>
	private float clicktimer;

	/// <summary>
	/// Start shuffles this list and puts HappyIdle in front of it, so at runtime it holds 11
	/// entries.
	/// </summary>
	private List<string> animations = new List<string>
	{
		"Running",
		"FightIdle",
		"FormalBow",
		"HotIdle",
		"HipHopDance",
		"Stretch",
		"RunWideArms",
		"WaveDance",
		"Bugs",
		"Walking"
	};

	public MeshRenderer[] trombone_meshes = new MeshRenderer[2];

	/// <summary>
	/// Indexed by trombone slot 0–7. Index 1 also serves as the shared second-mesh material for
	/// slots 0–5.
	/// </summary>
	public Material[] tromb_materials = new Material[8];

	private int animation_index;

	public GameObject[] ok_btn_elements = new GameObject[3];

	public GameObject[] fadein_fadeout = new GameObject[2];

	public GameObject tromb_workshop;

	[SerializeField]
	private TromboneCustomizer tromb_workshop_script;
}
