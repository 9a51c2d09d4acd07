/*
 * Animates a trombone puppet. On start it takes its materials from a TromboneTextureRefs component
 * on its parent's first child, begins a slow side-to-side sway and applies the texture at
 * textureindex. doPuppetControl takes a value from -1 to 1 to place the slide and tilt the body,
 * with an optional shake. startPuppetBob adds a tempo-based up-and-down bob.
 */
using UnityEngine;

public class TrombonePuppetController : MonoBehaviour
{
    public int textureindex;
    private float tempo = 999f;

    private float sintimer = 0.0f;
    public bool shaking = false;

    Material[] trombmaterials = new Material[5];
    public GameObject p_fullparent;
    public GameObject p_parent;
    public GameObject p_body;
    public GameObject p_tube;
    public MeshRenderer bellmesh;
    public MeshRenderer tubemesh;

    void Start()
    {
        TromboneTextureRefs temprefs = gameObject.transform.parent.GetChild(0).GetComponent<TromboneTextureRefs>();

        // Keeps a reference to the shared array rather than a copy, so textureindex has to index
        // into it.
        trombmaterials = temprefs.trombmaterials;

        temprefs = null;

        p_fullparent.transform.localEulerAngles = new Vector3(0f, 20f, 0f);
        LeanTween.rotate(p_fullparent, new Vector3(0f, -20f, 0f), 9f).setEaseInOutQuart().setLoopPingPong();

        applyTromboneTexture(textureindex);
    }

    /// <summary>
    /// Only stores the index; the mesh changes at Start or when applyTromboneTexture is called.
    /// </summary>
    public void setTromboneTex(int texindex)
    {
        textureindex = texindex;
    }

    public void applyTromboneTexture(int texindex)
    {
        tubemesh.material = trombmaterials[texindex];
        bellmesh.material = trombmaterials[texindex];
    }

    public void startPuppetBob(float t)
    {
        tempo = t;
        // Each leg lasts 15 / tempo seconds, so a tempo of 120 gives a 0.125-second rise and an
        // equal fall, repeating.
        LeanTween.value(gameObject, 0f, 0.08f, (30f / tempo) * 0.5f).setLoopPingPong().setEaseOutQuart().setOnUpdate((float val) =>
        {
            p_body.transform.localPosition = new Vector3(0f, val, 0f);
        });
    }

    public void doPuppetControl(float vp)
    {
        if (vp > 1f)
        {
            vp = 1f;
        }
        if (vp < -1f)
        {
            vp = -1f;
        }

        // Advances 120 radians per second and resets to 0 past 2π, so the shake is a fast
        // oscillation of up to 0.75 degrees on Z.
        sintimer += Time.deltaTime * 120f;
        if (sintimer > 2 * Mathf.PI)
        {
            sintimer = 0f;
        }

        float vshakeoffset = 0f;
        if (shaking)
        {
            vshakeoffset = Mathf.Sin(sintimer) * 0.75f;
        }
        // Maps -1..1 to 0..1. At vp 0 the tube sits at z 2.04; at vp 1 it sits at 2.88, with the
        // body pitched to -105 degrees and the parent tilted to -21 degrees.
        var trombpos = (vp + 1f) * 0.5f;

        p_tube.transform.localPosition = new Vector3(0.164f, -0.374f, 1.2f + (1.68f * trombpos));
        p_body.transform.localEulerAngles = new Vector3(-90f - vp * 15f, 64f, 0f);
        p_parent.transform.localEulerAngles = new Vector3(vp * -21f, 0f, vshakeoffset);
    }
}
