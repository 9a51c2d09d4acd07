/*
 * Handles one card in the card-opening scene: hover feedback, a click-to-flip animation, and a
 * report of its index to CardSceneController. Clicks only count while ready_for_interaction is
 * set, the card is unflipped and the controller's screenstate is 4.
 */
using UnityEngine;

public class CardOpeningScript : MonoBehaviour
{
	public CardSceneController csc;

	public int myindex;

	public bool ready_for_interaction;

	private bool flipped;

	public bool golden = true;

	public SpriteRenderer gold_overlay;

	public SpriteRenderer backing_material;

	private GameObject hoverglow;

	private void Awake()
	{
		// Needs at least five children; child 4 is the glow faded on hover.
		hoverglow = base.gameObject.transform.GetChild(4).gameObject;
	}

	private void OnMouseEnter()
	{
		if (ready_for_interaction && !flipped)
		{
			LeanTween.scale(base.gameObject, new Vector3(1.05f, 1.05f, 1.05f), 0.05f).setEaseInOutQuart();
			// Cancels any glow tween still running, so quick enter/exit pairs don't fight over the
			// alpha.
			LeanTween.cancel(hoverglow);
			LeanTween.alpha(hoverglow, 0.5f, 0.1f);
		}
	}

	private void OnMouseExit()
	{
		if (!flipped && ready_for_interaction)
		{
			LeanTween.scale(base.gameObject, new Vector3(1f, 1f, 1f), 0.05f).setEaseInOutQuart();
			LeanTween.cancel(hoverglow);
			LeanTween.alpha(hoverglow, 0f, 0.1f);
		}
	}

	private void OnMouseUp()
	{
		if (!flipped && csc.screenstate == 4 && ready_for_interaction)
		{
			flipCard();
		}
	}

	public void flipCard()
	{
		// Set first so the hover handlers ignore the card from now on.
		flipped = true;
		csc.clickOpeningCard(myindex);
		LeanTween.cancel(base.gameObject);
		// The scale target depends on testScreenRatio returning 1610 or 1609; any other value
		// keeps the current scale.
		if (GlobalVariables.testScreenRatio() == 1610)
		{
			LeanTween.scale(base.gameObject, new Vector3(0.96f, 0.96f, 1f), 0.45f).setEaseOutQuart();
		}
		else if (GlobalVariables.testScreenRatio() == 1609)
		{
			LeanTween.scale(base.gameObject, new Vector3(1.06f, 1.06f, 1f), 0.45f).setEaseOutQuart();
		}
		LeanTween.rotateY(base.gameObject, 0f, 0.45f).setEaseInOutQuad();
		LeanTween.rotateZ(base.gameObject, 4f, 0.45f).setEaseInOutQuart();
		// Dips to -25 over 0.22s and returns from 0.23s, within the 0.45s turn.
		LeanTween.rotateX(base.gameObject, -25f, 0.22f).setEaseInOutQuad();
		LeanTween.rotateX(base.gameObject, 0f, 0.22f).setEaseInOutQuad().setDelay(0.23f);
		if (GlobalVariables.testScreenRatio() == 1609)
		{
			// Starts at 0.46s, after the flip tweens end, and pulses indefinitely.
			LeanTween.scale(base.gameObject, new Vector3(1.075f, 1.075f, 1f), 1.2f).setEaseInOutQuad().setDelay(0.46f)
				.setLoopPingPong();
		}
		LeanTween.cancel(hoverglow);
		LeanTween.alpha(hoverglow, 0f, 0.3f);
	}

	public void resetFlippyCard()
	{
		// Clears both flags; ready_for_interaction must be set true again elsewhere before clicks
		// work.
		ready_for_interaction = false;
		flipped = false;
	}
}
