/*
 * Toggles menu music on and off and animates its own button. Start caches the child objects and
 * shows the icon matching GlobalVariables.menu_music. clickMuteBtn stops or restarts every listed
 * music source, updates that flag and the saved mute setting, then re-runs initializeMute. The
 * hover handlers brighten and scale the button, cancelling any running tweens first.
 */
using UnityEngine;

public class MuteBtn : MonoBehaviour
{
    private GameObject hoverbg;

    private GameObject icon_off;

    private GameObject icon_on;

    public int scalex=1;

    public AudioSource[] musicsources;

    private AudioSource btnsfx;

    private CanvasGroup cg;

    // Start is called before the first frame update
    void Start()
    {
        cg = this.transform.GetComponent<CanvasGroup>();
        // The idle state is dimmed to 0.25; hoverOver raises it to 1.
        cg.alpha = 0.25f;
        hoverbg = this.transform.GetChild(0).gameObject;
        // Children 0, 2 and 3 are used, so the hierarchy order must match.
        icon_off = this.transform.GetChild(2).gameObject;
        icon_on = this.transform.GetChild(3).gameObject;        
        
        // scalex multiplies only x, so -1 mirrors the icons; the idle size is 0.85.
        icon_off.transform.localScale = new Vector3(0.85f * scalex,0.85f,1f);
        icon_on.transform.localScale = new Vector3(0.85f * scalex,0.85f,1f);

        btnsfx = this.transform.GetComponent<AudioSource>();

        hoverbg.SetActive(false);

        initializeMute();
    }

    private void initializeMute()
    {
        // Exactly one icon is visible, the on icon while music is enabled.
        if(GlobalVariables.menu_music)
        {
            icon_on.SetActive(true);
            icon_off.SetActive(false);
        }
        else
        {
            icon_off.SetActive(true);
            icon_on.SetActive(false);
        }
    }

    public void hoverOver()
    {
        // Cancelling first stops a hover-out tween that is still running from competing with the
        // new ones.
        LeanTween.cancel(hoverbg);
        LeanTween.cancel(icon_off);
        LeanTween.cancel(icon_on);
        cg.alpha = 1f;
        hoverbg.SetActive(true);
        hoverbg.transform.localScale = new Vector3(0.5f,0.5f,1);
        LeanTween.scale(hoverbg,new Vector3(1,1,1),0.15f).setEaseOutQuart();

        LeanTween.scale(icon_off, new Vector3(scalex,1,1), 0.15f).setEaseOutBounce();
        LeanTween.scale(icon_on, new Vector3(scalex,1,1), 0.15f).setEaseOutBounce();
    }

    public void clickMuteBtn()
    {
        btnsfx.Play();
        if(GlobalVariables.menu_music)
        {
            //sets it to false
            foreach(AudioSource ads in musicsources)
            {
                ads.Stop();
            }
            GlobalVariables.menu_music = false;            
            // The saved value is always the inverse of menu_music.
            GlobalVariables.localsave.mute_menu_music = true;
        }
        else
        {
            foreach(AudioSource ads in musicsources)
            {
                // Each source restarts after 0.1 s.
                ads.PlayDelayed(0.1f);
            }
            GlobalVariables.menu_music = true;            
            GlobalVariables.localsave.mute_menu_music = false;
        }
        initializeMute();

        LeanTween.cancel(hoverbg);
        hoverbg.SetActive(true);
        hoverbg.transform.localScale = new Vector3(1.15f,1.15f,1);
        LeanTween.scale(hoverbg,new Vector3(1,1,1),0.15f).setEaseOutQuart();
        
        // The icons jump to 1.35 and bounce back to scalex width as click feedback.
        icon_off.transform.localScale = new Vector3(1.35f * scalex,1.35f,1f);
        icon_on.transform.localScale = new Vector3(1.35f  * scalex,1.35f,1f);

        LeanTween.cancel(icon_off);
        LeanTween.cancel(icon_on);
        LeanTween.scale(icon_off, new Vector3(scalex,1,1), 0.15f).setEaseOutBounce();
        LeanTween.scale(icon_on,new Vector3(scalex,1,1), 0.15f).setEaseOutBounce();
    }

    public void hoverOut()
    {
        LeanTween.cancel(icon_off);
        LeanTween.cancel(icon_on);
        LeanTween.cancel(hoverbg);
        cg.alpha = 0.25f;
        // The background hides at once, while the icons ease back to 0.85.
        hoverbg.SetActive(false);

        LeanTween.scale(icon_off,new Vector3(0.85f * scalex,0.85f,1), 0.15f).setEaseOutBounce();
        LeanTween.scale(icon_on,new Vector3(0.85f * scalex,0.85f,1), 0.15f).setEaseOutBounce();
    }
}
