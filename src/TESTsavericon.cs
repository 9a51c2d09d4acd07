/*
 * An empty behaviour: Start and Update contain no code, so attaching it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;



public class TESTsavericon : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
