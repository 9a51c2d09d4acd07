/*
 * One player's score over a track's chart, the rule GameController and GameControllerSwitch share.
 * A chart note is [start beat, length in beats, start pitch, pitch change, end pitch], pitch in the
 * player's dot's units. Each frame while a note passes, sample() takes 100 less twice the dot's
 * distance from the note's pitch at that moment (0 when not tooting); the note's average sorts it
 * into notescores [nasty, meh, okay, nice, perfect] and earns points as TESTfindmaxscores counts
 * them, so a run of perfect notes scores maxscore.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class ScoreKeeper
{
	public float totalscore;

	public float multiplier;

	public float maxscore;

	public float singlenotescore_average;

	public float singlenotescore_numsamples;

	public float singlenotescore_total;

	public int[] notescores = new int[5];

	public List<float[]> allnotescores = new List<float[]>();

	private List<float[]> leveldata = new List<float[]>();

	private float beatlength;

	private int noteindex;

	private int streak;

	public ScoreKeeper(string track, float tempo)
	{
		beatlength = 60f / tempo;
		string chart_path = Application.streamingAssetsPath + "/leveldata/" + track + ".tmb";
		if (File.Exists(chart_path))
		{
			using (FileStream file = File.Open(chart_path, FileMode.Open))
			{
				leveldata = ((SavedLevel)new BinaryFormatter().Deserialize(file)).savedleveldata;
			}
		}
		float perfect_multiplier = 0f;
		int perfect_streak = 0;
		foreach (float[] note in leveldata)
		{
			maxscore += notePoints(note[1], 100f, perfect_multiplier);
			nextMultiplier(ref perfect_multiplier, ref perfect_streak, true);
		}
	}

	private static float notePoints(float beats, float average, float mult)
	{
		return Mathf.Floor(beats * 10f * average * (mult * 0.1f + 1f)) * 10f;
	}

	private static void nextMultiplier(ref float mult, ref int notestreak, bool good)
	{
		if (!good)
		{
			mult = 0f;
			notestreak = 0;
			return;
		}
		notestreak++;
		if (mult < 10f) { mult++; }
		if (notestreak > 25) { mult = 11.5f; }
	}

	public void sample(float tracktime, bool tooting, float dotpos)
	{
		float charttime = tracktime - GlobalVariables.localsettings.latencyadjust / 1000f;
		while (noteindex < leveldata.Count)
		{
			float[] note = leveldata[noteindex];
			float start = note[0] * beatlength;
			float end = (note[0] + note[1]) * beatlength;
			if (charttime < start)
			{
				return;
			}
			if (charttime > end)
			{
				endNote(end);
				continue;
			}
			float pitch = note[2] + note[3] * (charttime - start) / (end - start);
			bool toots = tooting || GlobalVariables.localsettings.acc_autotoot;
			singlenotescore_total += toots ? Mathf.Max(0f, 100f - Mathf.Abs(dotpos - pitch) * 2f) : 0f;
			singlenotescore_numsamples++;
			singlenotescore_average = singlenotescore_total / singlenotescore_numsamples;
			return;
		}
	}

	private void endNote(float time)
	{
		float average = singlenotescore_average;
		totalscore += notePoints(leveldata[noteindex][1], average, multiplier);
		allnotescores.Add(new float[] { average, multiplier, time });
		int grade = average >= 95f ? 4 : average >= 85f ? 3 : average >= 70f ? 2 : average >= 50f ? 1 : 0;
		notescores[grade]++;
		nextMultiplier(ref multiplier, ref streak, grade >= 2);
		singlenotescore_average = singlenotescore_total = singlenotescore_numsamples = 0f;
		noteindex++;
	}

	public float percentage()
	{
		return maxscore > 0f ? totalscore / maxscore : 0f;
	}

	public void publish()
	{
		GlobalVariables.gameplay_scoretotal = (int)totalscore;
		GlobalVariables.gameplay_scoreperc = percentage();
		GlobalVariables.gameplay_notescores = notescores;
		GlobalVariables.gameplay_allnotescores = allnotescores;
	}
}
