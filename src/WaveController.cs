/*
 * Tints every sprite with thiscolor, then slides waveholder along local X to 1.255, or to -1.255
 * when reversedirection is set, over movespeed seconds. It jumps back to the start on each loop,
 * so the wave scrolls endlessly. setColor retints the same sprites.
 */
using UnityEngine;



public class WaveController : MonoBehaviour
{
    private SpriteRenderer[] wavesprites;
    public Color thiscolor;
    public bool reversedirection;
    public float movespeed=1f;
    public GameObject waveholder;

    void Start()
    {
        wavesprites = new SpriteRenderer[3];
        // The three-slot array is replaced by every sprite found on this object and its children,
        // so any count works.
        wavesprites = GetComponentsInChildren<SpriteRenderer>();
        foreach(SpriteRenderer sr in wavesprites)
        {
            sr.color = thiscolor;
        }

        int multiple = 1;
        if (reversedirection == true)
        {
            multiple = -1;
        }

        LeanTween.moveLocalX(waveholder, 1.255f * multiple, movespeed).setLoopClamp().setEaseLinear();
    
    }




    public void setColor(Color32 targcolor)
    {
        foreach (SpriteRenderer sr in wavesprites)
        {
            sr.color = targcolor;
        }
    }

    
}
