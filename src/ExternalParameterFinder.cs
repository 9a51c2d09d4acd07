/*
 * Overrides three global launch flags from a JSON file in StreamingAssets; a missing file changes
 * nothing, and a missing or null key keeps that flag's current value.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ExternalParameterFinder : MonoBehaviour
{
	public void searchForParams(string filename)
	{
		string path = Application.streamingAssetsPath + "/" + filename;
		if (!File.Exists(path))
		{
			return;
		}
		JObject launchparams = JObject.Parse(File.ReadAllText(path));
		GlobalVariables.classroom_mode = (bool?)launchparams["classroom_mode"] ?? GlobalVariables.classroom_mode;
		GlobalVariables.lockcardscreen = (bool?)launchparams["lockcardscreen"] ?? GlobalVariables.lockcardscreen;
		GlobalVariables.skiptitlescreen = (bool?)launchparams["skiptitlescreen"] ?? GlobalVariables.skiptitlescreen;
	}
}
