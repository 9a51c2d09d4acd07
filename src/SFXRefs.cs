/*
 * Groups five audio sources as public fields for sound effect playback.
 */
using UnityEngine;

public class SFXRefs : MonoBehaviour
{
    public AudioSource ahorn5;
    public AudioSource slidedown;
    public AudioSource outofbreath;

    public AudioSource backfromfreeplay;

    public AudioSource click;



}
