/*
 * Shows a bouncing unlock window each time the saved demon-set count rises above the count last
 * shown; closing it shrinks the window away and notifies the post-game script.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestOpening : MonoBehaviour
{
	public bool screenopen;

	public GameObject chestwindow;

	public Text unlocktext;

	public TootVesselPostGameScript postgamescript;

	private int sets_shown;

	private void Start()
	{
		// Seeding from the save means sets earned before this scene never trigger the window.
		sets_shown = GlobalVariables.localsave.progression_demon_sets;
		chestwindow.SetActive(false);
	}

	public void startUnlockAnim()
	{
		if (screenopen || GlobalVariables.localsave.progression_demon_sets <= sets_shown)
		{
			return;
		}
		sets_shown = GlobalVariables.localsave.progression_demon_sets;
		screenopen = true;
		// For example, a rise to 3 sets reads trombone #4.
		unlocktext.text = "UNLOCKED: trombone #" + (sets_shown + 1) + "!";
		chestwindow.transform.localScale = new Vector3(1f, 0.001f, 1f);
		chestwindow.SetActive(true);
		LeanTween.scaleY(chestwindow, 1f, 0.25f).setEaseOutBounce();
	}

	public void clickCloseChest()
	{
		if (!screenopen)
		{
			return;
		}
		screenopen = false;
		LeanTween.scaleY(chestwindow, 0.001f, 0.15f).setEaseInQuart().setOnComplete(() => chestwindow.SetActive(false));
		if (postgamescript != null)
		{
			postgamescript.doneWithChestScene();
		}
	}
}
