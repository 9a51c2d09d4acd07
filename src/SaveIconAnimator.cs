/*
 * Plays a save indicator: a panel swoops in from off-screen and a gravestone spins and wobbles.
 * After savetimer seconds, the panel slides out and the canvas fades away.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveIconAnimator : MonoBehaviour
{
    public bool introsave;
    public CanvasGroup savecanvas;
    public GameObject grave;
    public GameObject savetext;
    public GameObject fullpanel;
    float savetimer = 1.45f;

   
    // Start is called before the first frame update
    void Start()
    {
        savecanvas.alpha = 0f;
    }

    public void animateSave() {
        //gravestone and panel will have wonky swoop in/out anims
        LeanTween.cancel(grave);
        LeanTween.cancel(savecanvas.gameObject);
        LeanTween.cancel(fullpanel);

        if (introsave) {
            // Once set, the longer 3.25 s hold applies to every later call on this object.
            savetimer = 3.25f;
            savetext.GetComponent<Text>().text = "If you see this icon, the game is saving.\nQuit the game and your save will die.";
        }

        fullpanel.transform.position = new Vector3(-900,-900,0);
        LeanTween.move(fullpanel,new Vector3(0,0,0),0.9f).setEaseOutQuint();

        LeanTween.alphaCanvas(savecanvas,1f,0.15f);

        // The gravestone makes three full turns over 0.9 s, then wobbles +5, -10 and +5 degrees,
        // which nets to zero.
        LeanTween.rotateAround(grave,new Vector3(0,0,1),1080,0.9f).setEaseInOutQuad();

        LeanTween.rotateAround(grave,new Vector3(0,0,1),5,0.2f).setDelay(0.91f).setEaseInOutQuad();
        LeanTween.rotateAround(grave,new Vector3(0,0,1),-10,0.2f).setDelay(1.12f).setEaseInOutQuad();
        LeanTween.rotateAround(grave,new Vector3(0,0,1),5,0.2f).setDelay(1.33f).setEaseInOutQuad();

        LeanTween.move(fullpanel,new Vector3(-900,-900,0),0.45f).setDelay(savetimer).setEaseInQuint();
        LeanTween.alphaCanvas(savecanvas,0f,0.45f).setDelay(savetimer).setEaseInOutQuad();   

    }
}
