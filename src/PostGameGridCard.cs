/*
 * Shows one card in a post-game grid, numbered card_index plus one. A moment after Start it checks
 * the saved gold status for that index. Non-gold cards hide their number and border and ignore
 * clicks and selection. Gold cards pass clicks to the scene script, and when selected they grow to
 * 1.15 and play a sound.
 */
using UnityEngine;
using UnityEngine.UI;




public class PostGameGridCard : MonoBehaviour
{
    public int card_index;
    [SerializeField]
    private Text my_number;
    [SerializeField]
    private GameObject gold_border;
    [SerializeField]
    private TootVesselPostGameScript scene_script;
    private bool is_gold_card = false;

    void Start()
    {
        my_number.text = (card_index + 1).ToString();
        // For the first 0.25 seconds is_gold_card is still false, so clicks and selection do
        // nothing until setCardStatus runs.
        Invoke("setCardStatus", 0.25f);
    }

    private void setCardStatus()
    {
        if (GlobalVariables.localsave.cardcollectionstatus_gold[card_index] > 0)
        {
            is_gold_card = true;
        }

        if (!is_gold_card)
        {
            my_number.gameObject.SetActive(false);
            gold_border.SetActive(false);
        }
    }

    public void onClickGridCard()
    {
        if (is_gold_card)
        {
            scene_script.clickGridCard(card_index);
        }
    }

    public void OnSelect(bool selected)
    {
        if(selected && is_gold_card)
        {
            LeanTween.scale(gameObject, new Vector3(1.15f, 1.15f, 1), 0.12f).setEaseOutQuart();
            scene_script.playSfx(7);
        }
        else if(!selected && is_gold_card)
        {
            LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.12f).setEaseOutQuart();
        }
    }
}
