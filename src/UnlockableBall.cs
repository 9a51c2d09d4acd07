/*
 * Animates a ball built from its first three children: two sprites and a particle system. Start
 * and unShrinkBall set the sprites to full and three-quarter size. Emission is off at start and
 * 120 per second when restored. shrinkBall tweens both sprites to zero over 0.25 seconds and stops
 * emission. Update spins them at 1000 and 800 degrees per second.
 */
using UnityEngine;




public class UnlockableBall : MonoBehaviour
{
    private GameObject ballsprite;
    private GameObject ballsprite2;
    private ParticleSystem ps;

    void Start()
    {
        ballsprite = gameObject.transform.GetChild(0).gameObject;
        ballsprite2 = gameObject.transform.GetChild(1).gameObject;
        ps = gameObject.transform.GetChild(2).gameObject.transform.GetComponent<ParticleSystem>();
        ballsprite.transform.localScale = new Vector3(1f, 1f, 1f);
        ballsprite2.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        // Setting rateOverTime on this local emission module still changes the particle system
        // itself.
        var emission = ps.emission;
        emission.rateOverTime = 0f;
    }

    public void unShrinkBall()
    {
        ballsprite.transform.localScale = new Vector3(1f, 1f, 1f);
        ballsprite2.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        var emission = ps.emission;
        emission.rateOverTime = 120f;
    }

    public void shrinkBall()
    {
        LeanTween.scale(ballsprite, new Vector3(0f, 0f, 1f), 0.25f).setEaseInQuint();
        LeanTween.scale(ballsprite2, new Vector3(0f, 0f, 1f), 0.25f).setEaseInQuint();
        var emission = ps.emission;
        emission.rateOverTime = 0f;
    }


    void Update()
    {
        ballsprite.transform.Rotate(new Vector3(0f, 0f, -1000 * Time.deltaTime));
        ballsprite2.transform.Rotate(new Vector3(0f, 0f, -800 * Time.deltaTime));
    }
}
