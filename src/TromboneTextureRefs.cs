/*
 * Holds the material list that TrombonePuppetController reads from its parent's first child.
 */
using UnityEngine;

public class TromboneTextureRefs : MonoBehaviour
{
    public Material[] trombmaterials = new Material[8];


}
