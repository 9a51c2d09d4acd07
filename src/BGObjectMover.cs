/*
 * Tweens this object's local position linearly to goal_position over transition_time, then jumps
 * back and repeats forever.
 */
using UnityEngine;

public class BGObjectMover : MonoBehaviour
{

    public Vector3 goal_position;
    public float transition_time;

    void Start()
    {
        LeanTween.moveLocal(this.gameObject, goal_position, transition_time).setEaseLinear().setLoopClamp();
    }
}
