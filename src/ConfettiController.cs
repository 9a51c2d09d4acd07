/*
 * Moves one confetti piece under gravity and damped drift with a random spin, and hides it once it
 * falls below y -10.
 */
using UnityEngine;

public class ConfettiController : MonoBehaviour
{
	private Vector3 velocity;

	private float spin;

	public void launch(Vector3 from, Vector3 startvelocity)
	{
		gameObject.SetActive(true);
		transform.localPosition = from;
		velocity = startvelocity;
		spin = Random.Range(-360f, 360f);
	}

	private void Update()
	{
		// Fall speed is capped at -2.5, so a launch at -3 is clamped on the first frame.
		velocity.y = Mathf.Max(velocity.y - 6f * Time.deltaTime, -2.5f);
		velocity.x *= 1f - Time.deltaTime;
		transform.localPosition += velocity * Time.deltaTime;
		transform.Rotate(new Vector3(0f, 0f, spin * Time.deltaTime));
		if (transform.localPosition.y < -10f)
		{
			gameObject.SetActive(false);
		}
	}
}
