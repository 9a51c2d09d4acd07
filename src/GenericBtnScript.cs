/*
 * Passes this object's whichbtn code to the controller when a click is released over it.
 */
using UnityEngine;

public class GenericBtnScript : MonoBehaviour
{
	public int whichbtn;

	public CardSceneController csc;

	private void OnMouseUp()
	{
		this.csc.clickGenericBtn(this.whichbtn);
	}
}
