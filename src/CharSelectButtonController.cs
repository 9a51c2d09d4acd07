/*
 * Drives the look of one character-select tile through hover, unhover, select, deselect, lock and
 * unlock calls, using LeanTween for short pop-in scale effects. A private selected flag keeps a
 * selected tile bright when the pointer leaves it. The public locked flag suppresses the label and
 * the audio tile pulse. Awake must run before any other call, since it captures the portrait
 * colour and checkmark scale that the other methods restore to. The hover sound goes through the
 * scene controller's playSfx.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharSelectButtonController : MonoBehaviour
{
    public CharSelectController_new scene_controller;

    public GameObject img_lock;
    public GameObject img_check;
    public GameObject img_portrait;
    public GameObject img_hoverstate;
    public GameObject img_text;

    Vector3 checkmark_size_default = new Vector3(0f, 0f, 0f);
    Color default_image_color = new Color(1f, 1f, 1f, 1f);
    public Color faded_image_color = new Color(1f, 1f, 1f, 0.35f);

    public bool locked = false;
    bool selected = false;

    public CanvasGroup audio_tile_anim;

    private void Awake()
    {
        // The faded colour is derived from the portrait's real colour with alpha 0.35, so the
        // Inspector value of faded_image_color is overwritten here.
        default_image_color = img_portrait.GetComponent<Image>().color;
        faded_image_color = default_image_color;
        faded_image_color.a = 0.35f;

        img_check.SetActive(false);
        img_hoverstate.SetActive(false);

        // Captured once so selectBtn can start the checkmark at five times this scale and tween it
        // back.
        checkmark_size_default = img_check.transform.localScale;
    }

    public void hoverBtn()
    {
        scene_controller.playSfx(3);

        if (img_text != null)
        {
            if(locked == false)
            {
                img_text.SetActive(true);
            }
        }

        gameObject.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
        img_hoverstate.SetActive(true);
        // Cancelling first stops an earlier pop tween from fighting the reset to 1.2 when the
        // pointer re-enters quickly.
        LeanTween.cancel(img_hoverstate);
        img_hoverstate.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        LeanTween.scale(img_hoverstate, new Vector3(1f, 1f, 1f), 0.12f).setEaseOutQuart();
        img_portrait.GetComponent<Image>().color = default_image_color;
    }

    public void unHoverBtn()
    {
        // A selected tile stays bright with its outline shown; only the button's scale is reset
        // below.
        if(selected == false)
        {
            img_portrait.GetComponent<Image>().color = faded_image_color;
            if (img_text != null)
            {
                img_text.SetActive(false);
            }
            img_hoverstate.transform.localScale = new Vector3(1f, 1f, 1f);
            img_hoverstate.SetActive(false);
        }
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void selectBtn()
    {
        selected = true;

        // Stretches the tile to double height, then eases it back to 1 over 0.12 seconds for a
        // bounce on click.
        gameObject.transform.localScale = new Vector3(1f, 2f, 1f);
        LeanTween.scaleY(gameObject, 1f, 0.12f).setEaseOutQuart();
        img_check.SetActive(true);
        img_check.transform.localScale = checkmark_size_default*5f;
        LeanTween.scale(img_check, checkmark_size_default, 0.2f).setEaseOutQuart();

        img_portrait.GetComponent<Image>().color = default_image_color;
        img_hoverstate.SetActive(true);
        img_hoverstate.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        LeanTween.scale(img_hoverstate, new Vector3(1f, 1f, 1f), 0.12f).setEaseOutQuart();

        if (img_text != null)
        {
            if(locked == false)
            {
                img_text.SetActive(true);
                img_text.transform.localScale = new Vector3(1.5f, 2.5f, 1f);
                LeanTween.scale(img_text, new Vector3(1f, 1f, 1f), 0.2f).setEaseOutQuart();
            }
        }

        if(audio_tile_anim != null)
        {
            if(locked == false)
            {
                LeanTween.cancel(audio_tile_anim.gameObject);
                audio_tile_anim.alpha = 0f;
                // Fades the audio tile from 0 to 1 over 0.5 seconds and back again, repeating
                // until deselectBtn cancels it.
                LeanTween.alphaCanvas(audio_tile_anim, 1f, 0.5f).setEaseLinear().setLoopPingPong();
            }
        }
    }

    public void deselectBtn()
    {
        // Unlike unHoverBtn, this always fades the tile and hides the outline, whatever the hover
        // state.
        selected = false;

        img_check.SetActive(false);
        if (img_text != null)
        {
            img_text.SetActive(false);
        }

        img_portrait.GetComponent<Image>().color = faded_image_color;
        img_hoverstate.transform.localScale = new Vector3(1f, 1f, 1f);
        img_hoverstate.SetActive(false);

        if(audio_tile_anim != null)
        {
            // Only an unlocked tile started the pulse in selectBtn, so only then is it cancelled
            // and hidden.
            if(locked == false)
            {
                LeanTween.cancel(audio_tile_anim.gameObject);
                audio_tile_anim.alpha = 0f;
            }
        }
    }

    /// <summary>
    /// Hides the portrait behind the lock image and hides the label; hover and select keep the
    /// label hidden while locked stays true.
    /// </summary>
    public void lockBtn()
    {
        if (img_text != null)
        {
            img_text.SetActive(false);
        }
        img_lock.gameObject.SetActive(true);
        img_portrait.SetActive(false);
        locked = true;
    }

    /// <summary>
    /// The label is not shown again here; the next hover or select shows it now that locked is
    /// false.
    /// </summary>
    public void unlockBtn()
    {
        img_lock.gameObject.SetActive(false);
        img_portrait.SetActive(true);
        locked = false;
    }
}
