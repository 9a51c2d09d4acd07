/*
 * Rocks the object about Z each frame by sin(wavetime) × waveamount, with wavetime growing by
 * wavespeed per second.
 */
using UnityEngine;

public class WavySprite : MonoBehaviour
{
	public float waveamount = 2f;

	public float wavespeed = 2f;

	private float wavetime;

	private void Update()
	{
		wavetime += Time.deltaTime * wavespeed;
		transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Sin(wavetime) * waveamount);
	}
}
