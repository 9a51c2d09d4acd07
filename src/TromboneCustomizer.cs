/*
 * Runs the trombone customization window. Slider values are written into three shared materials as
 * the user drags, and a pattern button swaps the body's second material slot. Saving copies every
 * slider value and the name into GlobalVariables.localsave. loadMaterials pulls the saved values
 * back into the sliders and reapplies each channel. Both save and cancel end in hideWindow, which
 * slides the window away, publishes the materials and has the character-select controller reapply
 * them. Slider edits change tromb_mats directly, so cancel relies on that controller reloading the
 * saved materials.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TromboneCustomizer : MonoBehaviour
{
    [SerializeField] private GameObject full_window_gameobject;
    [SerializeField] private GameObject panel_full;
    [SerializeField] private GameObject tromb_full;
    [SerializeField] private CharSelectController_new scene_charselect_controller;

    public MeshRenderer tromb_body;
    
    /// <summary>
    /// Slider layout by index: 0 to 4 are colour 1 red, green, blue, metallic and gloss; 5 to 9 are
    /// the same for colour 2; 10 to 13 are pattern red, green, blue and alpha; 14 and 15 are
    /// pattern metallic and gloss; 16 is pattern tiling.
    /// </summary>
    public Slider[] color_sliders = new Slider[6];
    /// <summary>
    /// Index 0 is the body material, 1 the second colour material, and 2 the pattern material whose
    /// texture setTexture swaps.
    /// </summary>
    public Material[] tromb_mats = new Material[2];
    /// <summary>
    /// Working colours kept in step with tromb_mats; each entry is edited one channel at a time and
    /// pushed by setMatColor.
    /// </summary>
    public Color[] tromb_colors = new Color[3];
    public Texture[] tromb_texes = new Texture[11];
    public Text[] slider_values = new Text[15];
    /// <summary>
    /// The pattern chosen last by setTexture, where 0 means no pattern and n uses tromb_texes[n -
    /// 1]; it is saved as chosen_pattern.
    /// </summary>
    private int selected_texture_index = 0;

    [SerializeField] private InputField tromb_name_field;
    
    [SerializeField] private GameObject[] texture_buttons;
    [SerializeField] private GameObject texture_controls_blocker;
    [SerializeField] private SaveIconAnimator save_anim;

    public void hideWindow()
    {
        LeanTween.moveLocal(tromb_full, new Vector3(2.5f, 3.5f, 5f), 0.25f).setEaseInQuint();
        // The window is deactivated only when the slide finishes, 0.25 seconds later, while the
        // material publishing below runs at once.
        LeanTween.moveLocalY(panel_full, -1300f, 0.25f).setEaseInQuint().setOnComplete(() =>
        {
            full_window_gameobject.SetActive(false);
        });
        // Publishing the same Material objects lets the character-select scene show the customized
        // trombone.
        GlobalVariables.custom_material_01 = tromb_mats[0];
        GlobalVariables.custom_material_02 = tromb_mats[1];
        GlobalVariables.custom_material_03 = tromb_mats[2];
        scene_charselect_controller.reApplyCustomTromboneMaterials();
        scene_charselect_controller.crossfadeMusic(false);
    }

    public void showWindow()
    {
       // Parks the panel 1300 units above and the trombone off to the lower left, then eases both
       // in over 0.25 seconds.
       panel_full.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 1300f, 0f);
       LeanTween.moveLocalY(panel_full, 0f, 0.25f).setEaseInOutQuint();
       tromb_full.transform.localPosition = new Vector3(-1f, -4f, 5f);
       LeanTween.moveLocal(tromb_full, new Vector3(0.35f, 0.1f, 5f), 0.25f).setEaseInOutQuint();
    }

    public void saveAndExit()
    {
        scene_charselect_controller.playSfx(5);

        GlobalVariables.localsave.chosen_custom_color_r = color_sliders[0].value;
        GlobalVariables.localsave.chosen_custom_color_g = color_sliders[1].value;
        GlobalVariables.localsave.chosen_custom_color_b = color_sliders[2].value;
        GlobalVariables.localsave.chosen_custom_color_met = color_sliders[3].value;
        GlobalVariables.localsave.chosen_custom_color_gloss = color_sliders[4].value;

        GlobalVariables.localsave.chosen_custom_color2_r = color_sliders[5].value;
        GlobalVariables.localsave.chosen_custom_color2_g = color_sliders[6].value;
        GlobalVariables.localsave.chosen_custom_color2_b = color_sliders[7].value;
        GlobalVariables.localsave.chosen_custom_color2_met = color_sliders[8].value;
        GlobalVariables.localsave.chosen_custom_color2_gloss = color_sliders[9].value;

        // The pattern index comes from the last setTexture call, not from a slider.
        GlobalVariables.localsave.chosen_pattern = selected_texture_index;
        GlobalVariables.localsave.chosen_pattern_color_r = color_sliders[10].value;
        GlobalVariables.localsave.chosen_pattern_color_g = color_sliders[11].value;
        GlobalVariables.localsave.chosen_pattern_color_b = color_sliders[12].value;
        GlobalVariables.localsave.chosen_pattern_color_a = color_sliders[13].value;
        GlobalVariables.localsave.chosen_pattern_color_met = color_sliders[14].value;
        GlobalVariables.localsave.chosen_pattern_color_gloss = color_sliders[15].value;
        GlobalVariables.localsave.chosen_pattern_color_scale = color_sliders[16].value;

        GlobalVariables.localsave.custom_tromb_name = tromb_name_field.text;

        scene_charselect_controller.refreshCustomTrombLabel();
        scene_charselect_controller.reApplyCustomTromboneMaterials();
        save_anim.animateSave();
        // Writes to disk only after localsave is fully updated; hideWindow then publishes the same
        // materials.
        SaverLoader.updateSavedGame();
        hideWindow();
    }

    public void cancelAndExit()
    {
        // Flattens the trombone along Z and springs it back to 0.85 as cancel feedback.
        tromb_full.transform.localScale = new Vector3(1f, 1f, 0.001f);
        LeanTween.scale(tromb_full, new Vector3(1f, 1f, 0.85f), 0.1f).setEaseOutQuint();

        scene_charselect_controller.playSfx(4);
        scene_charselect_controller.loadCustomMats(); //restore the saved materials, then hide window
        scene_charselect_controller.reApplyCustomTromboneMaterials();
        hideWindow();
    }

    /// <summary>
    /// The sliders are set first because every update method below reads its value from the
    /// sliders, not from localsave.
    /// </summary>
    public void loadMaterials()
    {
        color_sliders[0].value = GlobalVariables.localsave.chosen_custom_color_r;
        color_sliders[1].value = GlobalVariables.localsave.chosen_custom_color_g;
        color_sliders[2].value = GlobalVariables.localsave.chosen_custom_color_b;
        color_sliders[3].value = GlobalVariables.localsave.chosen_custom_color_met;
        color_sliders[4].value = GlobalVariables.localsave.chosen_custom_color_gloss;

        color_sliders[5].value = GlobalVariables.localsave.chosen_custom_color2_r;
        color_sliders[6].value = GlobalVariables.localsave.chosen_custom_color2_g;
        color_sliders[7].value = GlobalVariables.localsave.chosen_custom_color2_b;
        color_sliders[8].value = GlobalVariables.localsave.chosen_custom_color2_met;
        color_sliders[9].value = GlobalVariables.localsave.chosen_custom_color2_gloss;

        // setTexture records the index before anything else, so chosen_pattern is kept even when
        // it returns early because that pattern's button already shows as selected.
        setTexture(GlobalVariables.localsave.chosen_pattern);
        color_sliders[10].value = GlobalVariables.localsave.chosen_pattern_color_r;
        color_sliders[11].value = GlobalVariables.localsave.chosen_pattern_color_g;
        color_sliders[12].value = GlobalVariables.localsave.chosen_pattern_color_b;
        color_sliders[13].value = GlobalVariables.localsave.chosen_pattern_color_a;
        color_sliders[14].value = GlobalVariables.localsave.chosen_pattern_color_met;
        color_sliders[15].value = GlobalVariables.localsave.chosen_pattern_color_gloss;
        color_sliders[16].value = GlobalVariables.localsave.chosen_pattern_color_scale;
        
        // Each call applies one channel, so all three calls (four for the pattern, with alpha) are
        // needed to apply a full colour.
        updateColor1(0);
        updateColor1(1);
        updateColor1(2);
        adjustMetallic1();
        adjustSmoothness1();

        updateColor2(0);
        updateColor2(1);
        updateColor2(2);
        adjustMetallic2();
        adjustSmoothness2();

        updateColor3(0);
        updateColor3(1);
        updateColor3(2);
        updateColor3(3);
        adjustMetallic3();
        adjustSmoothness3();
        updateTextureTiling();

        tromb_name_field.text = GlobalVariables.localsave.custom_tromb_name;
    }

    /// <summary>
    /// Slider values are divided by 100, so a slider at 60 gives a metallic value of 0.6; the
    /// smoothness and colour methods scale the same way.
    /// </summary>
    public void adjustMetallic1()
    {
        tromb_mats[0].SetFloat("_Metallic", color_sliders[3].value * 0.01f);
    }

    public void adjustSmoothness1()
    {
        tromb_mats[0].SetFloat("_Glossiness", color_sliders[4].value * 0.01f);
    }

    public void adjustMetallic2()
    {
        tromb_mats[1].SetFloat("_Metallic", color_sliders[8].value * 0.01f);
    }

    public void adjustSmoothness2()
    {
        tromb_mats[1].SetFloat("_Glossiness", color_sliders[9].value * 0.01f);
    }

    public void adjustMetallic3()
    {
        tromb_mats[2].SetFloat("_Metallic", color_sliders[14].value * 0.01f);
    }

    public void adjustSmoothness3()
    {
        tromb_mats[2].SetFloat("_Glossiness", color_sliders[15].value * 0.01f);
    }

    public void updateColor1(int color_index)
    {
        // Color is a struct, so the copy is edited and written back before setMatColor pushes it
        // to the material; an index outside 0 to 2 changes nothing but still reapplies.
        var c = tromb_colors[0];

        if (color_index == 0)
        {
            c.r = color_sliders[0].value * 0.01f;
        } else if(color_index == 1)
        {
            c.g = color_sliders[1].value * 0.01f;
        } else if (color_index == 2)
        {
            c.b = color_sliders[2].value * 0.01f;
        }
        tromb_colors[0] = c;

        setMatColor(0);
    }

    public void updateTextureTiling()
    {
        // Uses the raw slider value, so a slider at 3 repeats the pattern three times in each
        // direction.
        tromb_mats[2].mainTextureScale = new Vector2(color_sliders[16].value, color_sliders[16].value);
    }

    public void updateColor2(int color_index)
    {
        var c = tromb_colors[1];

        if (color_index == 0)
        {
            c.r = color_sliders[5].value * 0.01f;
        }
        else if (color_index == 1)
        {
            c.g = color_sliders[6].value * 0.01f;
        }
        else if (color_index == 2)
        {
            c.b = color_sliders[7].value * 0.01f;
        }
        tromb_colors[1] = c;

        setMatColor(1);
    }

    public void setTexture(int tex_index)
    {
        selected_texture_index = tex_index;
        Material[] new_materials;

        // Turns off the selection marker (child 2) on the other buttons and pops the chosen one.
        for(int i=0; i<texture_buttons.Length; i++)
        {
            if(i != tex_index)
            {
                texture_buttons[i].transform.GetChild(2).gameObject.SetActive(false);
            } else
            {
                // Choosing a pattern that is already marked as selected returns here with no
                // sound, animation or material change.
                if(texture_buttons[i].transform.GetChild(2).gameObject.activeSelf)
                {
                    return;
                }
                scene_charselect_controller.playSfx(0);
                tromb_full.transform.localScale = new Vector3(0.85f, 0.85f, 0.65f);
                LeanTween.cancel(tromb_full);
                LeanTween.scale(tromb_full, new Vector3(1f, 1f, 0.85f), 0.25f).setEaseOutBack();
                texture_buttons[i].transform.localScale = new Vector3(1f, 1.5f, 1f);
                LeanTween.scaleY(texture_buttons[i], 1f, 0.11f).setEaseOutQuint();
                texture_buttons[i].transform.GetChild(2).gameObject.SetActive(true);
            }
        }

        // The blocker's height goes to 1 for no pattern and collapses to 0.001 for any pattern,
        // and it is tweened only if it is not already there.
        if (tex_index == 0)
        {
            if(texture_controls_blocker.transform.localScale.y < 1f)
            {
                LeanTween.scaleY(texture_controls_blocker, 1f, 0.15f).setEaseInOutQuart();
            }
        } else
        {
            if (texture_controls_blocker.transform.localScale.y > 0.001f)
            {
                LeanTween.scaleY(texture_controls_blocker, 0.001f, 0.15f).setEaseInOutQuart();
            }
        }

        // With no pattern, the second slot is null, so only the body material renders. Otherwise
        // the pattern material takes that slot with tromb_texes[tex_index - 1], so pattern 3 uses
        // texture 2.
        if(tex_index == 0)
        {
            new_materials = new Material[2] { tromb_mats[0], null };
            tromb_body.materials = new_materials;
        } else
        {
            tromb_mats[2].SetTexture("_MainTex", tromb_texes[tex_index-1]);
            new_materials = new Material[2] { tromb_mats[0], tromb_mats[2] };
            tromb_body.materials = new_materials;
        }
    }

    public void updateColor3(int color_index)
    {
        var c = tromb_colors[2];

        if (color_index == 0)
        {
            c.r = color_sliders[10].value * 0.01f;
        }
        else if (color_index == 1)
        {
            c.g = color_sliders[11].value * 0.01f;
        }
        else if (color_index == 2)
        {
            c.b = color_sliders[12].value * 0.01f;
        } else if (color_index == 3)
        {
            // Only the pattern colour has an alpha channel, at index 3.
            c.a = color_sliders[13].value * 0.01f;
        }
        tromb_colors[2] = c;

        setMatColor(2);
    }

    void setMatColor(int mat_index)
    {
        tromb_mats[mat_index].color = tromb_colors[mat_index];
    }
}
