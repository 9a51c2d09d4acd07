/*
 * Spins the object each frame by speed degrees per second, in space.
 */
using UnityEngine;

namespace CaltaTo.UnityTools {
public class AutoRotate : MonoBehaviour {

	public Vector3 speed = new Vector3(10, 10, 10);
	public Space space;

	void Update () {
		transform.Rotate(speed * Time.deltaTime, space);
	}
}
}
