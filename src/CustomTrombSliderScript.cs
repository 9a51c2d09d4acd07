/*
 * Copies the attached Slider's value into the slider_val text, once in Awake and again whenever
 * updateSliderLabel is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomTrombSliderScript : MonoBehaviour
{

    public Text slider_val;

    Slider my_slider;
    
    private void Awake()
    {
        my_slider = gameObject.transform.GetComponent<Slider>();
        updateSliderLabel();
    }

    public void updateSliderLabel()
    {
        slider_val.text = my_slider.value.ToString();
    }
}
