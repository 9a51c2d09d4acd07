/*
 * Shows or hides a hover outline, depending on the flag passed to selectButton. When scale_button
 * is set, it also tweens the whole button between its starting scale and selected_btn_scale.
 */
using UnityEngine;

public class GenericButtonSelector : MonoBehaviour
{
    [Header("Outline to display on hover")]
    public GameObject outline_gameobject;

    [Header("Scale full button on select?")]
    public bool scale_button;
    public Vector3 initial_scale = new Vector3(1f, 1f, 1f);
    public Vector3 selected_btn_scale = new Vector3(1f, 1f, 1f);

    private Vector3 initial_button_scale = new Vector3(1f, 1f, 1f);

    private void Awake()
    {
        // Recorded before any tween, so deselecting returns the button to the scale it had in the
        // scene.
        initial_button_scale = transform.localScale;

        if (outline_gameobject != null)
        {
            outline_gameobject.SetActive(false);
        }
    }

    public void selectButton(bool is_selected)
    {
        if(is_selected == true && outline_gameobject != null)
        {
            // initial_scale is only the outline's starting scale for the pop-in; the outline
            // always eases to (1,1,1) over 0.12 seconds.
            outline_gameobject.transform.localScale = initial_scale;
            outline_gameobject.SetActive(true);
            LeanTween.scale(outline_gameobject, new Vector3(1f, 1f, 1f), 0.12f).setEaseOutQuart();
        } else if(is_selected == false && outline_gameobject != null)
        {
            outline_gameobject.SetActive(false);
        }

        if(scale_button == true && is_selected == true)
        {
            LeanTween.scale(transform.gameObject, selected_btn_scale, 0.12f).setEaseOutQuart();
        } else if (scale_button == true && is_selected == false)
        {
            // Deselecting eases back to the scale captured in Awake, not to initial_scale.
            LeanTween.scale(transform.gameObject, initial_button_scale, 0.12f).setEaseOutQuart();
        }
    }
}
