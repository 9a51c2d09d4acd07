/*
 * Runs the title screen. Start hides the title, GUI and version popup and picks a title string. It
 * then schedules three intro animations with Invoke at 0.01 s, 0.25 s and 2.2 s. Play and Quit
 * both go through doExitAnim, which blocks further clicks and fades the scene out over about 2.5
 * s. It then loads the home scene or quits, returning to the playtest scene instead when
 * playtest_origin is "end". showVersionInfo toggles the version popup with a small pop animation.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleScreenController : MonoBehaviour
{
    [SerializeField]
    bool dev_mode = false;
    [Header("------")]
    public GameObject sfxobj;
    AudioSource[] allsfx;
    public PostProcessingProfile titlepp;
    public GameObject titletext;
    TextMesh titletextmesh;
    public Text versiontxt;
    public GameObject subtitletext;
    TextMesh subtitletextmesh;
    public GameObject bgfog;
    public GameObject bgimg;
    public GameObject bgrainbow;
    public GameObject guiobj;
    CanvasGroup guicanvasgroup;
    public GameObject version_popup;
    [SerializeField]
    ParticleSystem particles;
    bool clickedbtn = false;
    string[] titles = new string[]{"TROMBONE CHAMP", "BOOM PARCHMENT", "BENT MACHO ROMP", "HEN TRAMP COMBO",
    "BOOTH CRAMP MEN", "BRANCH MOM POET", "TEMP HAM BRONCO", "THROB CAMP OMEN", "PROBE CHANT MOM", "BARHOP COMMENT", "PHANTOM COMBER"};
    string[] nouns = new string[] {"Tower", "Scholar", "Giant", "Ember", "Ash", "Flame", "King", "Crown", "Queen", "Toot", "Dragon", "Vessel", "Soul", "Baboon"};
    string[] adjectives = new string[] {"Ancient", "First", "Skeletal", "Primordial", "Ashen", "Dragon's", "Demon's", "Cursed", "Fiery", "Embered"};

    void Awake()
    {
        // In dev mode the save and settings load in Awake, so they are in place before Start reads
        // GlobalVariables.localsave.
        if(dev_mode){
            SaverLoader.loadSavedGame();
            SaverLoader.tryToLoadSettings(false);
        }
    }

    void Start()
    {
        version_popup.SetActive(false);
        if(GlobalVariables.classroom_mode){
            versiontxt.text = "C Mode";
        }else{
            // The rich-text size tag shrinks the "v" prefix in front of the version number.
            versiontxt.text = "<size=14>v </size>"+Application.version;
        }
        // The sound list is indexed by component order: entry 1 plays on button clicks and entry 2
        // on the version popup.
        allsfx = sfxobj.GetComponents<AudioSource>();
        bgimg.transform.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0);
        bgfog.transform.localPosition = new Vector3(5f, -6f, 9f);
        Invoke("doBGAnim", 0.01f);
        bgrainbow.transform.localPosition = new Vector3(0f, -12, 8f);
        titletextmesh = titletext.GetComponent<TextMesh>();
        if(GlobalVariables.localsave.progression_trombone_champ){
            // The integer overload of Random.Range excludes its upper bound, so any of the 11
            // titles can be picked without going out of range.
            titletextmesh.text = titles[Mathf.FloorToInt(Random.Range(0, titles.Length))];
        }else{
            titletextmesh.text = titles[0];
        }
        titletextmesh.color = new Color(1,1,1,0);
        Invoke("doTitleAnim", 0.25f);
        guiobj.SetActive(false);
        guicanvasgroup = guiobj.transform.GetComponent<CanvasGroup>();
        guicanvasgroup.alpha = 0;
        Invoke("doGUIAnim", 2.2f);
    }

    public void showVersionInfo(){
        // The parent is stretched to 3x height with a random tilt of up to ±75°, then tweened back
        // over 0.14 s for a pop.
        versiontxt.transform.parent.localScale = new Vector3(1, 3, 1);
        versiontxt.transform.parent.localEulerAngles = new Vector3(0, 0, Random.Range(-75, 75));
        LeanTween.scaleY(versiontxt.transform.parent.gameObject, 1f, 0.14f).setEaseOutQuart();
        LeanTween.rotateZ(versiontxt.transform.parent.gameObject, 0f, 0.14f).setEaseOutQuart();
        if(version_popup.activeSelf == false){
            allsfx[2].Play();
            version_popup.transform.localScale = new Vector3(1, 0.0001f, 1);
            version_popup.SetActive(true);
            LeanTween.scaleY(version_popup, 1f, 0.25f).setEaseOutBounce();
        }else{
            allsfx[2].Play();
            // Any open tween still running is cancelled before the popup is hidden, so it cannot
            // keep scaling an inactive object.
            LeanTween.cancel(version_popup);
            version_popup.SetActive(false);
        }
    }

    void doBGAnim(){
        LeanTween.alpha(bgimg, 1f, 3f);
        bgimg.transform.localPosition = new Vector3(1.25f, -0.2f, 10f);
        // Ping-pong loops move the background back and forth for as long as the scene runs.
        LeanTween.moveLocalX(bgimg, -1.25f, 14f).setEaseInOutQuad().setLoopPingPong();
        LeanTween.moveLocalY(bgimg, 3.25f, 11f).setEaseInOutQuad().setLoopPingPong();
        LeanTween.moveLocalX(bgfog, -5f, 10f).setEaseInOutQuad().setLoopPingPong();
        LeanTween.moveLocalY(bgfog, -3f, 2.5f).setEaseOutQuad();
    }

    void doTitleAnim(){
        titletext.transform.localScale = new Vector3(1.2f, 1.8f, 1f);
        // For results other than these two, the title keeps the 1.2 × 1.8 scale set above.
        if(GlobalVariables.testScreenRatio() == 1609){
            LeanTween.scale(titletext, new Vector3(1f, 1.6f, 1), 3f).setEaseOutQuart();
        }else if(GlobalVariables.testScreenRatio() == 1610){
            LeanTween.scale(titletext, new Vector3(0.9f, 1.37f, 1), 3f).setEaseOutQuart();
        }
        LeanTween.value(0, 1f, 0.5f).setEaseInOutQuad().setOnUpdate((float val) => {
            titletextmesh.color = new Color(1, 1, 1, val);
        });
        LeanTween.moveLocalY(bgrainbow, -9f, 3f).setEaseOutQuart();
        // With reduced flashing the bloom starts at 10 instead of 80; both versions ease down to 2
        // over 4 s.
        if(!GlobalVariables.localsettings.acc_reduceflashing){
            LeanTween.value(80, 2, 4f).setEaseInOutQuad().setOnUpdate((float val) => {
                // The settings value is read, changed and assigned back whole; editing the read
                // copy alone would not update the profile.
                var settings = titlepp.bloom.settings;
                settings.bloom.intensity = val;
                titlepp.bloom.settings = settings;
            });
        }else{
            LeanTween.value(10, 2, 4f).setEaseInOutQuad().setOnUpdate((float val) => {
                var settings = titlepp.bloom.settings;
                settings.bloom.intensity = val;
                titlepp.bloom.settings = settings;
            });
        }
    }

    public void clickPlay(){
        if(clickedbtn == false){
            allsfx[1].Play();
            doExitAnim("home");
        }
    }

    public void clickQuit(){
        if(clickedbtn == false){
            allsfx[1].Play();
            doExitAnim("quit");
        }
    }

    public void doExitAnim(string scene_dest){
        // clickedbtn is never cleared, so only the first Play or Quit press in a scene load has
        // any effect.
        clickedbtn = true;
        ParticleSystem.EmissionModule emission = particles.emission;
        // Setting the emission rate to zero stops new particles while existing ones finish their
        // lives.
        emission.rateOverTime = 0f;
        if(!GlobalVariables.localsettings.acc_reduceflashing){
            LeanTween.moveLocalY(bgrainbow, -5f, 1.5f).setEaseInQuad();
        }
        LeanTween.alpha(bgimg, 0f, 2.5f);
        LeanTween.alpha(bgfog, 1f, 1.5f);
        LeanTween.moveLocalY(bgfog, 10f, 2.5f).setEaseInQuad();
        LeanTween.alphaCanvas(guicanvasgroup, 0f, 0.75f);
        LeanTween.value(1f, 0, 0.75f).setEaseInOutQuad().setOnUpdate((float val) => {
            titletextmesh.color = new Color(1, 1, 1, val);
        });
        // The 2.51 s delay lands just after the longest exit fade, which lasts 2.5 s.
        if(scene_dest == "home"){Invoke("loadHomeScene", 2.51f);}
        else{Invoke("quitGame", 2.51f);}
    }
    void loadHomeScene(){
        SceneManager.LoadScene("home");
    }
    void quitGame(){
        // A quit that started from the end of a playtest returns to the playtest scene rather than
        // closing the application.
        if(GlobalVariables.playtest_origin == "end"){
            SceneManager.LoadScene("playtest");
        }
        else{ Application.Quit();}
    }

    void doGUIAnim(){
        guiobj.SetActive(true);
        LeanTween.alphaCanvas(guicanvasgroup, 1f, 0.5f);
    }
}
