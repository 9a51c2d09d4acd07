/*
 * Draws the post-song score graph from GlobalVariables.gameplay_allnotescores, whose rows hold
 * score, multiplier and timestamp. Start reads the last row's timestamp as the time span, labels
 * 15 time markers, then places one node per row and sets one LineRenderer point per row. Both use
 * the same horizontal scale across the 1650-unit panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScoreGraph : MonoBehaviour
{
	private void Start()
	{
		this.grabAllData();
	}

	/// <summary>
	/// The 15 labels split the span into 14 equal steps. For example, a span of 140 gives a step of
	/// 10, so label 7 shows 70 seconds as "1:10". An empty score list throws at the first line.
	/// </summary>
	private void grabAllData()
	{
		this.lasttimestamp = GlobalVariables.gameplay_allnotescores[GlobalVariables.gameplay_allnotescores.Count - 1][2];
		float interval = this.lasttimestamp / 14f;
		for (int i = 0; i < 15; i++)
		{
			int seconds = (int)Mathf.Floor(i * interval);
			float minutes = Mathf.Floor(seconds / 60f);
			int secondsinminute = seconds - (int)minutes * 60;
			string secondstext = secondsinminute.ToString();
			if (secondsinminute < 10)
			{
				secondstext = "0" + secondstext;
			}
			this.alltimestamps.transform.GetChild(i).GetComponent<Text>().text = minutes + ":" + secondstext;
		}
		int count = GlobalVariables.gameplay_allnotescores.Count;
		this.nodespacing = (float)this.panelwidth / count;
		this.nodevspacing = this.panelheight / 100f;
		this.multline.positionCount = GlobalVariables.gameplay_allnotescores.Count;
		for (int j = 0; j < GlobalVariables.gameplay_allnotescores.Count; j++)
		{
			this.createGraphNode(GlobalVariables.gameplay_allnotescores[j][0], GlobalVariables.gameplay_allnotescores[j][1], GlobalVariables.gameplay_allnotescores[j][2], j);
		}
	}

	/// <summary>
	/// Score is clamped to 50–100 and stretched over the panel height. With height 848, a score of
	/// 100 gives (50)·(8.48·2) = 848, the top. The multiplier line reaches the top at a multiplier
	/// of 10.
	/// </summary>
	private void createGraphNode(float score, float mult, float timestamp, int ind)
	{
		GameObject node = UnityEngine.Object.Instantiate<GameObject>(this.graphnode, this.graphpanel.transform, false);
		node.name = "node" + ind;
		RectTransform noderect = node.GetComponent<RectTransform>();
		float timefraction = timestamp / this.lasttimestamp;
		if (score < 50f)
		{
			score = 50f;
		}
		else if (score > 100f)
		{
			score = 100f;
		}
		noderect.anchoredPosition3D = new Vector3(timefraction * this.panelwidth, (score - 50f) * (this.nodevspacing * 2f), 0f);
		this.multline.SetPosition(ind, new Vector3(timefraction * this.panelwidth, mult / 10f * this.panelheight, 0f));
	}

	public GameObject graphpanel;

	public GameObject graphnode;

	public GameObject alltimestamps;

	public LineRenderer multline;

	private int panelwidth = 1650;

	private int panelheight = 848;

	private float nodespacing;

	private float nodevspacing;

	private float lasttimestamp;
}
