using System;
using UnityEngine;
using UnityEngine.UI;

public class ScoreGraph : MonoBehaviour
{
	private void Start()
	{
		this.grabAllData();
	}

	private void grabAllData()
	{
		this.lasttimestamp = GlobalVariables.gameplay_allnotescores[GlobalVariables.gameplay_allnotescores.Count - 1][2];
		float num = this.lasttimestamp / 14f;
		for (int i = 0; i < 15; i++)
		{
			int num2 = (int)Mathf.Floor((float)i * num);
			float num3 = Mathf.Floor((float)num2 / 60f);
			int num4 = num2 - (int)num3 * 60;
			string text = num4.ToString();
			if (num4 < 10)
			{
				text = "0" + text;
			}
			this.alltimestamps.transform.GetChild(i).GetComponent<Text>().text = num3 + ":" + text;
		}
		int count = GlobalVariables.gameplay_allnotescores.Count;
		this.nodespacing = (float)this.panelwidth / (float)count;
		this.nodevspacing = (float)this.panelheight / 100f;
		this.multline.positionCount = GlobalVariables.gameplay_allnotescores.Count;
		for (int j = 0; j < GlobalVariables.gameplay_allnotescores.Count; j++)
		{
			this.createGraphNode(GlobalVariables.gameplay_allnotescores[j][0], GlobalVariables.gameplay_allnotescores[j][1], GlobalVariables.gameplay_allnotescores[j][2], j);
		}
	}

	private void createGraphNode(float score, float mult, float timestamp, int ind)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.graphnode, this.graphpanel.transform, false);
		gameObject.name = "node" + ind;
		RectTransform component = gameObject.GetComponent<RectTransform>();
		float num = timestamp / this.lasttimestamp;
		if (score < 50f)
		{
			score = 50f;
		}
		else if (score > 100f)
		{
			score = 100f;
		}
		component.anchoredPosition3D = new Vector3(num * (float)this.panelwidth, (score - 50f) * (this.nodevspacing * 2f), 0f);
		this.multline.SetPosition(ind, new Vector3(num * (float)this.panelwidth, mult / 10f * (float)this.panelheight, 0f));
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
