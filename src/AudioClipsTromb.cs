/*
 * A component whose only state is a fifteen-slot AudioClip array, initially all null.
 */
using UnityEngine;

public class AudioClipsTromb : MonoBehaviour
{
	public AudioClip[] tclips = new AudioClip[15];
}
