/*
 * Keeps one of several buttons checked by toggling each button's first child as its mark, with
 * current_value holding the checked index. initializeButtons sets the state silently, while
 * checkButton changes it with a sound and a bounce.
 */
using UnityEngine;

public class RadioButtonGroup : MonoBehaviour
{
    public GameObject[] buttons;
    public int current_value;
    [SerializeField] AudioSource audio;

    public void initializeButtons(int whichbutton) {
        for (int i = 0;i<buttons.Length;i++) {
            if (i == whichbutton) {
                setButtonGraphic(buttons[i],true,false);
                current_value = i;
            }
            else {
                setButtonGraphic(buttons[i],false,false);
            }
        }
    }

    public void checkButton(int whichbutton) {
        // Reselecting the current button does nothing, so no sound plays. An index outside the
        // array still becomes current_value and leaves every mark off.
        if (whichbutton != current_value) {
            current_value = whichbutton;
            for (int i = 0;i<buttons.Length;i++) {
                if (i == whichbutton) {
                    setButtonGraphic(buttons[i],true,true);
                }
                else {
                    setButtonGraphic(buttons[i],false,false);
                }
            }
        }
    }

    void setButtonGraphic(GameObject button_obj,bool check,bool animate) {
        
        button_obj.transform.GetChild(0).gameObject.SetActive(check);
        if (animate) {
            audio.Play();
            // The mark shrinks from 2.5 to 1 in 0.11 s while the parent's second child squashes
            // from a Y scale of 2 back to 1.
            button_obj.transform.GetChild(0).transform.localScale = new Vector3(2.5f,2.5f,1);
            LeanTween.scale(button_obj.transform.GetChild(0).gameObject,new Vector3(1,1,1),0.11f).setEaseOutQuart();
            button_obj.transform.parent.GetChild(1).localScale = new Vector3(1,2,1);
            LeanTween.scale(button_obj.transform.parent.GetChild(1).gameObject,new Vector3(1,1,1),0.1f).setEaseOutQuart();
        }
    }
}
