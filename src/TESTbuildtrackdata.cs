/*
 * At Start, this writes a newly constructed level-data object to leveldata/songdata.tchamp under
 * streaming assets using BinaryFormatter. The object is a SongDataPlaytest when
 * GlobalVariables.playtest_mode is set and a SongData otherwise. Both branches write to the same
 * path, so the mode alone decides which type the file holds.
 */
using UnityEngine;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class TESTbuildtrackdata : MonoBehaviour
{
    void Start()
    {
        tryToSaveTrackData();
    }
    
    void tryToSaveTrackData(){
        if(GlobalVariables.playtest_mode){
            SongDataPlaytest data = new SongDataPlaytest();
            BinaryFormatter bf = new BinaryFormatter();
            // File.Create replaces any existing file at this path, wiping the previous data first.
            FileStream file = File.Create (Application.streamingAssetsPath + "/leveldata/songdata.tchamp");
            bf.Serialize(file, data);
            file.Close ();

            Debug.Log("PLAYTEST Data Saved at:");
            Debug.Log(Application.streamingAssetsPath + "/leveldata/songdata.tchamp");
        }else{
            SongData data = new SongData();
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Create (Application.streamingAssetsPath + "/leveldata/songdata.tchamp");
            bf.Serialize(file, data);
            file.Close ();

            Debug.Log("Data Saved at:");
            Debug.Log(Application.streamingAssetsPath + "/leveldata/songdata.tchamp");
        }
    }

}
