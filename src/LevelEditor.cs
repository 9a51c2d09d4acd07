/*
 * Collects start and end editor times into improv_zones. Each first call records a start and each
 * second call records an end. The finished pair is then appended to improv_zones.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelEditor : MonoBehaviour
{
    public List<float[]> improv_zones = new List<float[]>();
    private float[] this_improv_zone = new float[2];
    int improv_zone_index = 0;
    public void enterImprovZone(float editor_time)
    {
        this_improv_zone[improv_zone_index] = editor_time;
        Debug.Log("improv zone: " + improv_zone_index + " / " + editor_time);
        if (improv_zone_index == 1)
        {
            improv_zone_index = 0;
            improv_zones.Add(this_improv_zone);
            // The array is added to the list by reference, so a fresh array is needed for the next
            // pair.
            this_improv_zone = new float[2];
        }
        else
        {
            improv_zone_index++;
        }
    }
}
