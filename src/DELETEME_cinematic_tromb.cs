using UnityEngine;

public class DELETEME_cinematic_tromb : MonoBehaviour
{
    public GameObject tromb;
    float stopcounter;
    float spinspeed = 1.25f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        tromb.transform.Rotate(new Vector3(0,0,spinspeed));
        stopcounter += Time.deltaTime;
        if (stopcounter > 10f)
        {
            spinspeed *= 0.9876f;
        }

        
    }
}
