/*
 * Serializable wrapper for a chart's note arrays that ScoreKeeper deserializes.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SavedLevel
{
	public List<float[]> savedleveldata = new List<float[]>();
}
