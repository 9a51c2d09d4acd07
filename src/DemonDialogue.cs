/*
 * Runs the demon's card-trade conversation: startDiag picks lines for an id, Continue steps
 * through them, and on the last line of an asking id Yes and No replace Continue. Yes checks the
 * cards through the card scene controller, hands them over and advances the saved demon-set count,
 * while No or a failed check ends in a single refusal line. Any reply swaps in one line through
 * say, after which Continue closes the dialogue and hides the demon's cards and canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemonDialogue : MonoBehaviour
{
	public CardSceneController csc;

	public DemonController demon;

	public Text diagtext;

	public GameObject btn_continue;

	public GameObject btn_yes;

	public GameObject btn_no;

	private string[] lines = new string[0];

	private int lineindex;

	private bool asking;

	private bool finalask;

	private bool talking;

	public void initiateDemonDialogue()
	{
		diagtext.text = "";
		btn_continue.SetActive(false);
		btn_yes.SetActive(false);
		btn_no.SetActive(false);
		csc.popDemonBody();
		demon.doPose("asking");
	}

	public void startDiag(int id)
	{
		// Only these six ids end in a yes/no question; every other id, including unknown ones, is
		// a plain statement.
		asking = id == 1 || id == 2 || id == 200 || id == 300 || id == 4561230 || id == 65432650;
		finalask = id == 300;
		switch (id)
		{
		case 1:
			lines = new string[] { "Well, well. A mortal with a trombone.", "I collect cards, you see. Bring me the three I ask for, and I shall make it worth your while.", "Do you have them?" };
			break;
		case 2:
			lines = new string[] { "Back again? Do you have my three cards?" };
			break;
		case 4561230:
			lines = new string[] { "You have traded twice. Let me tell you how the trombone came to be.", "Long ago, the first toot shook the world, and the vessel was made to hold it.", "But enough of that. Do you have my three cards?" };
			break;
		case 65432650:
			lines = new string[] { "Four sets! The baboons speak of a toot vessel, sealed by five latches.", "Only true champions may open it.", "Now, do you have my three cards?" };
			break;
		case 200:
			lines = new string[] { "Another trade? Do you have my three cards?" };
			break;
		case 300:
			lines = new string[] { "You have given me six sets. Now I want them all.", "Every one of the fifty cards. Do you have them?" };
			break;
		case 7341852:
			lines = new string[] { "You are the champion now. Thank you, truly." };
			break;
		case 11215:
			lines = new string[] { "Thank you for the cards, champion." };
			break;
		case 98745661:
			lines = new string[] { "The summoning is done. Go, and become the champion." };
			break;
		default:
			lines = new string[] { "I have all I need. For now." };
			break;
		}
		lineindex = 0;
		talking = true;
		showLine();
	}

	private void say(string line)
	{
		lines = new string[] { line };
		lineindex = 0;
		showLine();
	}

	private void showLine()
	{
		diagtext.text = lines[lineindex];
		bool lastline = lineindex == lines.Length - 1;
		// On the asking last line Continue is hidden so the player must answer Yes or No; lines
		// from say always show Continue because asking is cleared before say runs.
		btn_continue.SetActive(!(lastline && asking));
		btn_yes.SetActive(lastline && asking);
		btn_no.SetActive(lastline && asking);
		// The final ask (id 300) shows no demon cards.
		if (lastline && asking && !finalask)
		{
			csc.showDemonCards();
		}
	}

	public void clickContinue()
	{
		if (!talking)
		{
			return;
		}
		// Continuing past the last line ends the dialogue.
		if (lineindex < lines.Length - 1)
		{
			lineindex++;
			showLine();
			return;
		}
		endDiag();
	}

	public void clickYes()
	{
		// Each question takes one answer, since asking is cleared below.
		if (!talking || !asking)
		{
			return;
		}
		asking = false;
		// A failed final check also skips the next branch, which requires finalask to be false,
		// and so ends in the refusal.
		if (finalask && csc.checkDemonAskFinal())
		{
			csc.giveDemonCards();
			// The final trade sets the count straight to 7 rather than incrementing it.
			GlobalVariables.localsave.progression_demon_sets = 7;
			csc.setGridSprites();
			GlobalVariables.localsave.lore_dump_demon = true;
			csc.tryToSaveCollection();
			csc.setTootsAndTurds();
			demon.doPose("evil");
			say("At last! All fifty! Let the summoning begin!");
			csc.doSummonAnim();
			return;
		}
		if (!finalask && csc.checkDemonAsk())
		{
			csc.giveDemonCards();
			GlobalVariables.localsave.progression_demon_sets++;
			// Reaching 2 or 4 sets flags the demon lore.
			if (GlobalVariables.localsave.progression_demon_sets == 2 || GlobalVariables.localsave.progression_demon_sets == 4)
			{
				GlobalVariables.localsave.lore_dump_demon = true;
			}
			csc.switchDemonAsk();
			csc.setTootsAndTurds();
			demon.doPose("happy");
			say("A pleasure doing business. Here is your reward.");
			return;
		}
		demon.doPose("sad");
		say("Liar! You do not have them. Come back when you do.");
	}

	public void clickNo()
	{
		if (!talking || !asking)
		{
			return;
		}
		asking = false;
		demon.doPose("thinking");
		say("Then come back when you do.");
	}

	private void endDiag()
	{
		talking = false;
		btn_continue.SetActive(false);
		diagtext.text = "";
		csc.hideDemonCards();
		csc.hideDemonCanvas();
	}
}
