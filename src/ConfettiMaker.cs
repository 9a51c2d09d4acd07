/*
 * Builds a pool of 60 coloured confetti pieces under confholder, then relaunches the whole pool
 * either as a rain from above or as a burst from the origin.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfettiMaker : MonoBehaviour
{
	public Color[] confcolors = new Color[3];

	public GameObject confholder;

	private List<ConfettiController> pieces = new List<ConfettiController>();

	public void setUpConfetti()
	{
		for (int i = 0; i < 60; i++)
		{
			GameObject piece = new GameObject("confetti" + i);
			piece.transform.SetParent(confholder.transform, false);
			piece.transform.localScale = new Vector3(0.12f, 0.06f, 1f);
			// Colours cycle through confcolors, so with three colours piece 4 gets colour 1.
			piece.AddComponent<SpriteRenderer>().color = confcolors[i % confcolors.Length];
			pieces.Add(piece.AddComponent<ConfettiController>());
			piece.SetActive(false);
		}
	}

	public void startConfetti()
	{
		// launch resets position, so pieces still in flight restart too.
		foreach (ConfettiController c in pieces)
		{
			c.launch(new Vector3(Random.Range(-9f, 9f), Random.Range(6f, 9f), 0f), new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-3f, -1.5f), 0f));
		}
	}

	public void doConfettiBurst()
	{
		foreach (ConfettiController c in pieces)
		{
			c.launch(Vector3.zero, new Vector3(Random.Range(-6f, 6f), Random.Range(2f, 9f), 0f));
		}
	}
}
