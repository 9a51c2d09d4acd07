/*
 * Relays hover and press on a grid card to the controller with its index, and sets the tile's
 * pentagram, count badge and gold marker from the local save, using myindex into the save's
 * per-card arrays.
 */
using UnityEngine;

public class GridCardScript : MonoBehaviour
{
	public int myindex;
	public CardSceneController csc;
	public GameObject numcircle;
	public GameObject penta;
	public TextMesh mynum;
	public GameObject goldsprite;

	private void OnMouseEnter()
	{
		this.csc.mouseOverGridCard(myindex, true);
	}

	private void OnMouseExit()
	{
		this.csc.mouseOverGridCard(myindex, false);
	}

	private void OnMouseDown()
	{
		this.csc.clickCard(this.myindex);
	}

	public void setPenta()
	{
		// The pentagram shows on every card when sets is exactly 6 and on none above 6. Below 6 it
		// shows only on cards named in the first three demonask entries.
		if (GlobalVariables.localsave.progression_demon_met)
		{
			if (GlobalVariables.localsave.progression_demon_sets == 6)
			{
				this.penta.SetActive(true);
			}
			else
			{
				if (GlobalVariables.localsave.progression_demon_sets > 6)
				{
					this.penta.SetActive(false);
				}
				else
				{
					if (GlobalVariables.localsave.demonask[0] == myindex)
					{
						this.penta.SetActive(true);
					}
					else if (GlobalVariables.localsave.demonask[1] == myindex)
					{
						this.penta.SetActive(true);
					}
					else if (GlobalVariables.localsave.demonask[2] == myindex)
					{
						this.penta.SetActive(true);
					}
					else
					{
						this.penta.SetActive(false);
					}
				}
			}
		}
		else
		{
			this.penta.SetActive(false);
		}		
	}

	public void setCircle(int num)
	{
		// A negative count leaves the badge and its text unchanged. The gold check below runs
		// whatever num is.
		if (num == 0)
		{
			this.numcircle.SetActive(false);
		}
		else if (num > 0)
		{
			this.numcircle.SetActive(true);
			this.mynum.text = num.ToString();
		}
		if (GlobalVariables.localsave.cardcollectionstatus_gold[myindex] > 0 && GlobalVariables.localsave.cardcollectionstatus[myindex] > 0)
		{
			goldsprite.SetActive(true);
		}
		else
		{
			goldsprite.SetActive(false);
		}
	}
}
