/*
 * Poses a trombone-playing puppet from one control value. Start copies materials from the
 * TromboneTextureRefs on the parent's first child, applies textureindex and starts an endless bell
 * swing. startPuppetBob adds tempo-timed bobbing and a rotation value that doPuppetControl reads.
 * doPuppetControl clamps its input to -1..1 and maps it to the slide position, the arm and head
 * angles and an optional head shake.
 */
using UnityEngine;

public class puppetcontroller_mk22 : MonoBehaviour
{
    private float sbone_rotatexval = -7f;
    private float sintimer = 0f;
    private float tempo = 60f;
    public int textureindex = 0;
    public bool shaking=false;
    public GameObject p_sbone;
    public GameObject p_bbone;
    public GameObject p_tube;
    public GameObject p_head;
    public GameObject p_r_arm;
    public GameObject p_r_forearm;
    public GameObject p_l_arm;
    public MeshRenderer bellmesh;
    public MeshRenderer tubemesh;
    private Material[] trombmaterials = new Material[5];

    // Start is called before the first frame update
    void Start()
    {
        TromboneTextureRefs thescript = gameObject.transform.parent.GetChild(0).GetComponent<TromboneTextureRefs>();
        trombmaterials = thescript.trombmaterials;
        thescript = null;
        applyTromboneTexture(textureindex);


        sbone_rotatexval = -7f;

        // Swings the bell bone's Y angle from 0 to -65 degrees and back, taking 6 seconds each
        // way.
        LeanTween.value(gameObject, 0f, -65f, 6f).setLoopPingPong().setEaseInOutQuart().setOnUpdate(
            (float val) =>
            {
                p_bbone.transform.localEulerAngles = new Vector3(-90, val, 0);
            }
        );

        return;
    }

    public void startPuppetBob(float t)
    {
        tempo = t;


        //bounce the bell up and down
        LeanTween.value(gameObject, 0f, 0.02f, (30f/tempo)*0.25f).setLoopPingPong().setEaseInOutQuint().setOnUpdate(
            (float val) =>
            {
                p_bbone.transform.localPosition = new Vector3(0f, val, 0f);
            }
        );

        //rotate the bell left and right
        LeanTween.value(gameObject, -12, 12, (30f / tempo)).setLoopPingPong().setEaseInOutQuad().setOnUpdate(
            (float val) =>
            {
                // Only stores the angle; doPuppetControl applies it as the slide bone's X
                // rotation.
                sbone_rotatexval = val;
            }
        );

    }

    public void setTromboneTex(int texindex)
    {
        textureindex = texindex;

    }

    public void applyTromboneTexture(int texindex)
    {

        tubemesh.material = trombmaterials[texindex];
        bellmesh.material = trombmaterials[texindex];
    }


    public void doPuppetControl(float vp)
    {



        if (vp > 1)
        {
            vp = 1;
        }
        else if (vp < -1)
        {
            vp = -1;
        }


        // Advances 110 radians per second and drops to zero once past 2π, so the shake runs fast:
        // about 1.83 radians per frame at 60 fps.
        sintimer += Time.deltaTime * 110;

        
        //fix the timer if it's about to be too high
        if (sintimer > 2*Mathf.PI)
        {
            sintimer = 0;
        }


        float shakey = 0;

        if(shaking == true)
        {
            shakey = (Mathf.Sin(sintimer) * 1);
        }
        
        // Maps vp from -1..1 to 0..1. For example, vp = 0 gives 0.5, which puts the tube at z =
        // 1.2 + 0.84 = 2.04.
        float percentval = (vp+1) * 0.5f;

        p_sbone.transform.localEulerAngles = new Vector3(sbone_rotatexval, 0, vp * 30);
        p_head.transform.localEulerAngles = new Vector3(0, shakey, vp * 15);
        p_tube.transform.localPosition = new Vector3(0.164f, -0.374f, 1.2f+(1.680f * percentval));
        p_r_arm.transform.localEulerAngles = new Vector3(23.40f - (12.7f * percentval), -90-(14.70f * percentval), 37.20f - (0.2f * percentval));
        p_r_forearm.transform.localEulerAngles = new Vector3(117 - (105.60f * percentval), 0, 0);
        p_l_arm.transform.localEulerAngles = new Vector3(-40.7f - (27.9f * percentval), 90, -11.1f);
    }


}
