/*
 * Poses a rigged trombone player each frame from a slide value and a tempo-driven sway. Start
 * loops a slow yaw on the parent, and startPuppetBob starts tweens that feed spinex and bouncez.
 * doPuppetControl reads these, together with the shaking flag, to set joint rotations and the
 * slide tube position. initializeTextures picks a head material pair, and applyFaceTex chooses
 * between its two materials based on shaking.
 */
using UnityEngine;

public class MalePuppetController : MonoBehaviour
{
    public int skintex_index;
    
    public Material boy1a;

    public Material boy1b;

    public Material boy2a;

    public Material boy2b;

    public Material boy3a;

    public Material boy3b;

    public Material boy4a;

    public Material boy4b;

    private Material head_def;

    private Material head_act;

    public int textureindex;

    private float sintimer;

    /// <summary>
    /// Default until startPuppetBob sets it.
    /// </summary>
    private float tempo = 999f;

    private float spinex = -30f;

    public bool shaking;

    public GameObject p_parent;

    public GameObject p_pelvis;

    public GameObject p_spine;

    public GameObject p_spine_upper;

    public GameObject p_neck;

    public GameObject p_leftshoulder;

    public GameObject p_upperarm;

    public GameObject p_lowerarm;

    public GameObject p_tube; //positioned at trombone handle

    public MeshRenderer bellmesh;

    public MeshRenderer tubemesh;

    public SkinnedMeshRenderer bodymesh;

    private Material[] trombmaterials = new Material[5];

    private float bouncez;

    // Start is called before the first frame update
    void Start()
    {
        // Yaw swings between 10 and -68 degrees over 6 s each way, with x fixed at -90.
        LeanTween.value(gameObject, 10f,-68f, 6f).setLoopPingPong().setEaseInOutQuart().setOnUpdate(
            (float val)=>
            {
                p_parent.transform.localEulerAngles = new Vector3(-90f,val,0);
            }
        );
    }

    public void initializeTextures(int chosen_index)
    {
        skintex_index = chosen_index;
        // Indices 0-3 choose a pair; any other value keeps the previous head materials, which are
        // unset before the first valid call.
        if(skintex_index==0)
        {
            head_def = boy1a;
            head_act = boy1b;
        }
        else if(skintex_index==1)
        {
            head_def = boy2a;
            head_act = boy2b;
        }
        else if(skintex_index==2)
        {
            head_def = boy3a;
            head_act = boy3b;
        }
        else if(skintex_index==3)
        {
            head_def = boy4a;
            head_act = boy4b;
        }
        applyFaceTex();
    }

    public void applyFaceTex()
    {
        // Renderer.materials returns a copy, so the edited array has to be assigned back; slot 1
        // is the head.
        Material[] mymats = bodymesh.materials;
        if(shaking)
        {
            mymats[1]=head_act;
        }
        else if(!shaking)
        {
            mymats[1]=head_def;
        }
        bodymesh.materials = mymats;
        mymats = null;
    }

    public void startPuppetBob(float t)
    {
        tempo = t;
        // Each half-cycle takes 30/tempo seconds: at tempo 120, spinex swings from -30 to 30 in
        // 0.25 s and bouncez from 0 to 10 in 0.125 s.
        LeanTween.value(gameObject, -30f,30f, 30f/tempo).setLoopPingPong().setEaseInOutQuad().setOnUpdate(
            (float val)=>
            {
                spinex = val;
            }
        );
        LeanTween.value(gameObject, 0f,10f, (30f/tempo)*0.5f).setLoopPingPong().setEaseInOutQuad().setOnUpdate(
            (float val)=>
            {
                bouncez = val;
            }
        );
    }

    public void setTromboneTex(int texindex)
    {
        // Only stores the index; applyTromboneTexture is what changes the meshes.
        textureindex = texindex;        
    }

    public void applyTromboneTexture(int texindex)
    {
        // texindex must fall within the five trombmaterials slots.
        tubemesh.material = trombmaterials[texindex];
        bellmesh.material = trombmaterials[texindex];
    }

    public void doPuppetControl(float vp)
    {
        // vp is clamped to -1..1 so trombpos stays within 0..1.
        if(vp>1f)
        {
            vp=1f;
        }
        else if(vp<-1f)
        {
            vp=-1f;
        }
        // Advances 130 radians per second and wraps to 0 once past 2π; the neck nod is ±0.85
        // degrees and happens only while shaking.
        sintimer = sintimer + (Time.deltaTime*130f);
        if(sintimer > 2*Mathf.PI)
        {
            sintimer=0f;
        }
        float beatvar = 0f;
        if(shaking)
        {
            beatvar = Mathf.Sin(sintimer)*0.85f;
        }
        
        // Example: vp 0 gives trombpos 0.5, so spine z is 0, neck z is 0 and the tube sits at z
        // 1.85; vp 1 gives spine z -15, neck z -20 and tube z 2.6.
        float trombpos = (vp +1f)*0.5f; //0-1 if in range -1-1     
        //parent: rotate with music
        p_pelvis.transform.localEulerAngles = new Vector3(-90-(spinex*0.04f),spinex*0.04f,90);
        //more static but do follow music
        p_pelvis.transform.localScale = new Vector3(1-(bouncez*0.005f),1,1);              
        // At the tween peaks (spinex 30, bouncez 10), the pelvis tilts to x -91.2 and y 1.2 and
        // its x scale drops to 0.95.
        p_spine.transform.localEulerAngles = new Vector3(0,0,15 + (trombpos*(-30)));
        p_spine_upper.transform.localEulerAngles = new Vector3( (spinex*0.35f) ,spinex*0.5f,15 + (trombpos*(-30)));
        //more static but do follow beat
        p_neck.transform.localEulerAngles = new Vector3(beatvar,0,20+(trombpos*(-40)));
        p_leftshoulder.transform.localEulerAngles = new Vector3(69 + (trombpos*(-24)),-67.2f,-179.37f);
        p_upperarm.transform.localEulerAngles = new Vector3(5-(trombpos*(5)),35 + (trombpos*(13)),23-(7*trombpos));
        p_lowerarm.transform.localEulerAngles = new Vector3(17+(trombpos*67),90-(20*trombpos),65 - (trombpos*5));
        //handle is synced to hand with these settings
        p_tube.transform.localPosition = new Vector3(0.164f,-0.374f,1.1f+(1.5f*trombpos));
    }
}
