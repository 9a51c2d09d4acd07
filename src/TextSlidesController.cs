/*
 * Steps through story text slides, which are the children of textslides_obj, each with an optional
 * matching voiceover AudioSource on voiceovers_obj. Start hides the slide group, each slide and a
 * drop shadow, which is the first child of textslides_obj's parent. Every advanceStoryFrame call
 * shows the next slide through doStoryTextAnim, which increments textslide_index. The call after
 * the last slide fades everything out and sets the index to 999, so later calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextSlidesController : MonoBehaviour
{
    public GameObject textslides_obj;
    public GameObject voiceovers_obj;
    CanvasGroup textslides_canvasgroup;
    CanvasGroup textslide_dropshad;
    int textslide_index = 0;
    GameObject[] alltextslides = new GameObject[10];
    AudioSource[] allvoiceovers = new AudioSource[10];

    void Start()
    {
        //-----ts
        if(textslides_obj){
            textslide_dropshad = textslides_obj.transform.parent.GetChild(0).GetComponent<CanvasGroup>();
            textslide_dropshad.alpha = 0;
            textslides_canvasgroup = textslides_obj.transform.GetComponent<CanvasGroup>();
            textslides_canvasgroup.alpha = 0;
            for (int i = 0; i < textslides_obj.transform.childCount; i++) {
                alltextslides[i] = textslides_obj.transform.GetChild(i).gameObject;
                alltextslides[i].SetActive(false);
            }
        }
        //-----vo
        if(voiceovers_obj){
            // The voiceover at index i plays with slide i, in the order the AudioSource components
            // appear.
            allvoiceovers = voiceovers_obj.transform.GetComponents<AudioSource>();
        }
    }

    public void advanceStoryFrame(){
        if(textslide_index < textslides_obj.transform.childCount && textslide_index != 999){
            // The first slide needs no fade-out, so it appears at once while the drop shadow fades
            // in over 3 s. Later slides first fade the current slide out over 0.6 s and switch on
            // completion, with the voiceover delayed to follow the fade.
            if(textslide_index == 0){
                //play vo
                if(allvoiceovers[textslide_index]){allvoiceovers[textslide_index].PlayDelayed(0.25f);}
                LeanTween.alphaCanvas(textslide_dropshad, 1, 3f);
                doStoryTextAnim();
            }else{
                //play vo
                if(allvoiceovers[textslide_index]){allvoiceovers[textslide_index].PlayDelayed(0.85f);}
                LeanTween.alphaCanvas(textslides_canvasgroup, 0, 0.6f).setOnComplete(doStoryTextAnim);
            }
        }
        else if(textslide_index == (textslides_obj.transform.childCount) && textslide_index != 999){
            textslide_index = 999;
            LeanTween.alphaCanvas(textslides_canvasgroup, 0, 3f);
            LeanTween.alphaCanvas(textslide_dropshad, 0, 3f);
        }
    }

    void doStoryTextAnim(){
        // Snapping the slides 10 units down and then easing them back up over 1 s gives each slide
        // a small rise as it fades in.
        LeanTween.moveLocalY(textslides_obj, -10f, 0.01f);
        LeanTween.moveLocalY(textslides_obj, 0, 1f).setDelay(0.02f).setEaseOutQuad();
        textslides_canvasgroup.alpha = 0;

        for (int i = 0; i < textslides_obj.transform.childCount; i++) {
            alltextslides[i] = textslides_obj.transform.GetChild(i).gameObject;
            if(i == textslide_index){
                alltextslides[i].SetActive(true);
            }else{
                alltextslides[i].SetActive(false);
            }
        }

        LeanTween.alphaCanvas(textslides_canvasgroup, 1f, 0.6f);
        // The index is advanced here, not in advanceStoryFrame, so for later slides it changes
        // only when the fade-out completes.
        textslide_index ++;
    }
}
