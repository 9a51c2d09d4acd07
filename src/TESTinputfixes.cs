/*
 * Each frame, checks only the C, X and V keys and reduces them to one value. That value is the
 * hash of the first of them that is held, in that order, and the value 9999 when none is. The
 * result is kept in last_input_hash. A switch straight from one held key to another is first
 * stored as 9999, so the new key registers one frame later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//This is to treat multiple-key presses as 1 key press, instead of cancelling out everything or applying them as multiple key inputs
public class TESTinputfixes : MonoBehaviour
{
    List<KeyCode> toot_keys = new List<KeyCode>();
    int last_input_hash = 9999;

    void Start()
    {
        //add the keys first
        toot_keys.Add(KeyCode.C);
        toot_keys.Add(KeyCode.X);
        toot_keys.Add(KeyCode.V);
    }

    // Update is called once per frame
    void Update()
    {
        
        int input_valid = 9999;
        int key_count = 0;


        if (Input.anyKey)
        {
            //loop through ONLY the toot keys defined in the array
            for (int i = 0; i < toot_keys.Count; i++)
            {
                if (Input.GetKey(toot_keys[i]))
                {
                    key_count++;
                    // A second held key keeps the first: holding C and X together gives C.
                    if (key_count > 1)
                    {
                        break;
                    }
                    input_valid = toot_keys[i].GetHashCode();
                }
            }
        }


        if (last_input_hash != input_valid)
        {
            //if the input has changed from a non- 9999 value to another non- 9999 value
            //force input down back into 9999
            if (last_input_hash != 9999)
            {
                if (input_valid != 9999)
                {
                    input_valid = 9999;
                }
            }

            last_input_hash = input_valid;
        }

    }
}
