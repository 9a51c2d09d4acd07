/*
 * Drives a toggle button: Start caches the second and third children as a checkmark and an
 * outline, and selectButton shows or hides both while recording the state in selected.
 * toggleButton flips that state with a short scale pop, and disableButton stops interaction and
 * greys the first child's text.
 */
using UnityEngine;
using UnityEngine.UI;



public class SettingsKeyboardButtonSelector : MonoBehaviour
{
    public bool selected = false;
    private GameObject checkmark;
    private GameObject selected_outline;

    void Start()
    {
        // The checkmark and outline stay null until Start runs.
        checkmark = gameObject.transform.GetChild(1).gameObject;
        selected_outline = gameObject.transform.GetChild(2).gameObject;
    }


    public void toggleButton()
    {
        if(selected == true)
        {
            selectButton(false);
            // Deselecting starts squashed at 0.5 by 0.15, while selecting starts stretched at 1.2
            // by 3. Both ease back to 1 by 1 over 0.1 seconds.
            gameObject.transform.localScale = new Vector3(0.5f, 0.15f, 1);
            LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.1f).setEaseOutQuart();

        }
        else
        {
            selectButton(true);
            gameObject.transform.localScale = new Vector3(1.2f, 3f, 1);
            LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.1f).setEaseOutQuart();
        }
    }

    public void disableButton()
    {
        transform.GetComponent<Button>().interactable = false;
        gameObject.transform.GetChild(0).GetComponent<Text>().color = new Color(0.5f,0.5f,0.5f,1);
    }

    public void selectButton(bool select)
    {
        if(select)
        {
            selected = true;
            checkmark.SetActive(true);
            selected_outline.SetActive(true);
        }
        else
        {
            selected = false;
            checkmark.SetActive(false);
            selected_outline.SetActive(false);
        }
    }


}
