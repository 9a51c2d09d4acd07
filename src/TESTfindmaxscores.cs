/*
 * Computes and logs the highest possible score for the track whose tag matches track_tag. Start
 * loads level data through SaverLoader, then after 0.25 s scans GlobalVariables.data_tracktitles
 * for entries whose third field equals the tag. Each match schedules a one-shot timer that reads
 * leveldata/<tag>.tmb as a SavedLevel and sums points over its notes.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using System.Threading;

public class TESTfindmaxscores : MonoBehaviour
{
    List<float[]> leveldata = new List<float[]>();
    public string track_tag = "";
    string leveldata_path;

    void Start()
    {
        SaverLoader.loadLevelData();
        leveldata_path = Application.streamingAssetsPath + "/leveldata/";
        Invoke("loopThroughLevelData", 0.25f);
    }

    void loopThroughLevelData(){
        for (int i = 0; i < GlobalVariables.data_tracktitles.Length; i++) {
            if(GlobalVariables.data_tracktitles[i][2] == track_tag){
                tryToLoadLevelDelayed(GlobalVariables.data_tracktitles[i][2], 1);
            }
        }
    }

    void tryToLoadLevelDelayed(string filename, int delay){
        Timer timer = null;
        // A due time of delay*250 ms and a period of -1 make the timer fire once, 250 ms for delay
        // 1. The callback runs on a thread-pool thread and disposes the timer itself.
        timer = new Timer((obj) =>
            {
                tryToLoadLevel(filename);
                timer.Dispose();
            },
            null,
            delay * 250,
            -1);
    }

    void tryToLoadLevel(string filename){
        string chart_path = leveldata_path + filename + ".tmb";
        // A missing chart file is skipped silently.
        if(File.Exists(chart_path)){
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(chart_path,FileMode.Open);
            SavedLevel loaded_level = (SavedLevel) bf.Deserialize(file);
            file.Close();
            file = null;

            leveldata.Clear();
            leveldata = loaded_level.savedleveldata;
            findMaxScore(filename);
            loaded_level = null;
        }
    }

    void findMaxScore(string filename){
        float maxscore = 0;
        float streak_bonus = 0;
        for (int i = 0; i < leveldata.Count; i++) {
            // The note's second value supplies its points, scaled by 10 and then by 100 below.
            float positionpts = leveldata[i][1];
            positionpts *= 10;
            // For a value of 0.5 at streak 0, this adds floor(5*100*1)*10 = 5000. The next such
            // note, at streak 1, adds floor(500*1.1)*10 = 5500.
            maxscore += Mathf.Floor(positionpts * 100 * (streak_bonus * 0.1f + 1)) * 10;

            // The streak multiplier climbs to 2.0 at streak 10. From the note at index 26 onward
            // the streak stays at 11.5, giving a multiplier of 2.15.
            if(streak_bonus < 10){ streak_bonus ++; }
            if(i > 24){ streak_bonus = 11.5f; }
        }

        Debug.Log(filename+" / "+maxscore);
    }
}
