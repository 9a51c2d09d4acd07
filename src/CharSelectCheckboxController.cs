/*
 * Handles hover and selection visuals for a checkbox on the character-select screen. It scales the
 * checkbox text and switches the outline between the default, hover and selected colours.
 * is_selected decides which colour the outline returns to after a hover, and selectBtn sets it.
 * Awake must run first to cache the outline Image and its starting scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharSelectCheckboxController : MonoBehaviour
{
    public CharSelectController_new scene_controller;

    public GameObject hover_outline;
    private Image hover_outline_img;
    public GameObject checkmark;
    public GameObject text_obj;

    public bool is_selected;

    private Vector3 default_outline_scale;

    public Color default_color = new Color(1f, 1f, 1f, 1f);
    public Color hover_color = new Color(1f, 1f, 1f, 1f);
    public Color selected_color = new Color(1f, 1f, 1f, 1f);
    
    private void Awake()
    {
        default_outline_scale = hover_outline.transform.localScale;
        hover_outline_img = hover_outline.GetComponent<Image>();
    }
    public void hover(bool hovering_over)
    {
        if (hovering_over == true)
        {
            scene_controller.playSfx(3);
            LeanTween.scale(text_obj, new Vector3(1.15f, 1.15f, 1f), 0.12f).setEaseOutQuart();
            // A selected box keeps its selected colour while hovered; only the text grows.
            if (is_selected == false)
            {
                hover_outline_img.color = hover_color;
                return;
            }
        } else
        {
            // Leaving the box restores the selected colour if it is checked, otherwise the default
            // colour.
            if (is_selected == true)
            {
                LeanTween.scale(text_obj, new Vector3(1f, 1f, 1f), 0.12f).setEaseOutQuart();
                hover_outline_img.color = selected_color;
                return;
            }

            LeanTween.scale(text_obj, new Vector3(1f, 1f, 1f), 0.12f).setEaseOutQuart();
            hover_outline_img.color = default_color;
        }
    }

    public void selectBtn(bool user_selected)
    {
        if(user_selected == true)
        {
            is_selected = true;
            checkmark.SetActive(true);
            checkmark.transform.localScale = new Vector3(3f, 4f, 2f);
            LeanTween.scale(checkmark, new Vector3(1f, 1f, 1f), 0.2f).setEaseOutQuart();
            // The outline pops from 1.5 times its cached scale back down over 0.15 seconds.
            hover_outline.transform.localScale = default_outline_scale*1.5f;
            LeanTween.scale(hover_outline, default_outline_scale, 0.15f).setEaseOutQuart();
            hover_outline_img.color = selected_color;
        } else
        {
            // Deselecting leaves the text scale untouched; hover(false) is what shrinks it back.
            is_selected = false;
            checkmark.SetActive(false);
            hover_outline_img.color = default_color;
        }
    }
}
