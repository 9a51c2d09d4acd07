/*
 * Plays a click sound and a short stretch-and-settle scale animation on a checkbox and its
 * optional label.
 */
using UnityEngine;

public class CheckboxFeedback : MonoBehaviour
{
    [SerializeField] private GameObject required_active_parent_obj;
    [SerializeField] private GameObject checkbox_obj;
    [SerializeField] private GameObject checkbox_txt;
    [SerializeField] private AudioSource input_audiosource;

    public void animateCheckBox()
    {

        // Uses activeSelf, so only the parent's own active flag is checked, not whether its
        // ancestors are active; when that flag is off, nothing happens.
        if (required_active_parent_obj.activeSelf == true)
        {
            if (input_audiosource != null)
            {
                input_audiosource.Play();
            }
            checkbox_obj.transform.localScale = new Vector3(1.5f, 2f, 1f);
            LeanTween.scale(checkbox_obj, new Vector3(1f, 1f, 1f), 0.13f).setEaseOutQuart();

            if (checkbox_txt != null)
            {
                checkbox_txt.transform.localScale = new Vector3(1f, 2f, 1f);
                LeanTween.scale(checkbox_txt, new Vector3(1f, 1f, 1f), 0.1f).setEaseOutQuart();
            }
        }
    }
}
