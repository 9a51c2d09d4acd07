/*
 * Finds custom tracks at Start and loads media for one of them. Each subfolder of the
 * streaming-assets customtracks folder that holds a song.tmb is read as JSON into a
 * SongDataCustom. The loader notes whether bg.mp4, bg.jpg or bg.png sit beside it. It then appends
 * the track to GlobalVariables.trackdata_custom and a matching SingleTrackData summary to
 * GlobalVariables.alltrackslist_custom. The two coroutines work only on the folder named by
 * loading_folder: one plays song.ogg through audioplayer, and the other puts a background on
 * screen, preferring a video over a still image.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Video;
using Newtonsoft.Json;

public class TESTLoadExternalTrack : MonoBehaviour
{
    string loading_folder = "EpicTromboneGuy";
    public AudioSource audioplayer;
    public VideoPlayer videoPlayer;
    public RawImage bgimg;

    void Start()
    {
        findExternalTracks();
    }
    //----------
    void findExternalTracks(){
        // The customtracks folder must exist, because Directory.GetDirectories throws when the
        // path is missing.
        var allDirectories = Directory.GetDirectories(Application.streamingAssetsPath + "/customtracks/");
        int counter = 0;
        foreach (string directory in allDirectories){
            loadExternalTrack(directory, counter);
            // Setting counter from the list size keeps trackindex aligned with positions in
            // trackdata_custom when that list starts empty. For example, with folders A (valid), B
            // (no song.tmb) and C (valid), A gets 0, B adds nothing, and C gets 1.
            counter = GlobalVariables.trackdata_custom.Count;
        }
        Debug.Log("All external songs loaded ("+GlobalVariables.alltrackslist_custom.Count+" tracks total)");
    }
    //----------
    void loadExternalTrack(string filepath, int counter){
        if(File.Exists(filepath+"/song.tmb")){
            string json = File.ReadAllText(filepath+"/song.tmb");
            SongDataCustom new_track = JsonConvert.DeserializeObject<SongDataCustom>(json);
            // The folder path is kept on the track so its audio and background files can be found
            // later.
            new_track.folder = filepath;

            Debug.Log(filepath);

            // These flags only record which background files exist; nothing is loaded here.
            if(File.Exists(filepath+"/bg.mp4")){
                Debug.Log("Track has movie file");
                new_track.bg_hasmovie = true;
            }
            // Either image format sets the same flag, so callers must check both extensions when
            // loading.
            if(File.Exists(filepath+"/bg.jpg") || File.Exists(filepath+"/bg.png")){
                Debug.Log("Track has image");
                new_track.bg_hasimage = true;
            }
            GlobalVariables.trackdata_custom.Add(new_track);
            Debug.Log(new_track.name+" LOADED.");

            //now add it to what results screen expects
            SingleTrackData single_track = new SingleTrackData();
            single_track.trackname_long = new_track.name;
            single_track.trackname_short = new_track.shortName;
            single_track.year = new_track.year;
            single_track.artist = new_track.author;
            single_track.desc = new_track.description;
            single_track.genre = new_track.genre;
            single_track.difficulty = new_track.difficulty;
            single_track.tempo = new_track.tempo;
            // The track end point is floored to whole units for the summary, so 123.9 becomes 123.
            single_track.length = Mathf.FloorToInt(new_track.endpoint);
            single_track.trackindex = counter;
            single_track.trackref = new_track.trackref;
            GlobalVariables.alltrackslist_custom.Add(single_track);

            // Clearing these locals drops only the local references; both objects stay reachable
            // through the global lists.
            single_track = null;
            new_track = null;
        }else{
            Debug.Log("File "+filepath+" not found :-("); }
    }

    IEnumerator GetAudioClip()
    {
        // The audio type is fixed to Ogg Vorbis, so the file must be song.ogg in that format.
        using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip(Application.streamingAssetsPath + "/customtracks/"+loading_folder+"/song.ogg",AudioType.OGGVORBIS))
        {
            yield return www.SendWebRequest();
 
            // On error the audio source keeps its previous clip and nothing plays.
            if (www.error != null) {
                Debug.Log("ERROR LOADING AUDIO: "+www.error); 
            }else {    
                AudioClip myClip = DownloadHandlerAudioClip.GetContent(www);
                audioplayer.clip = myClip;
                audioplayer.Play();
            }
        }
    }

    IEnumerator GetBackground()
    {
        // A video is checked first, so an image is used only when no bg.mp4 exists.
        if(File.Exists(Application.streamingAssetsPath + "/customtracks/"+loading_folder+"/bg.mp4")){
            Debug.Log("Video background exists");
            videoPlayer.playOnAwake = false;
            videoPlayer.source = VideoSource.Url;
            // The video's own sound is switched off, so only the song audio is heard.
            videoPlayer.audioOutputMode = VideoAudioOutputMode.None;
            videoPlayer.url = Application.streamingAssetsPath + "/customtracks/"+loading_folder+"/bg.mp4";
            
            videoPlayer.Prepare();
            // This polls once per frame until Prepare finishes and only then starts playback.
            while(videoPlayer.isPrepared == false){
                Debug.Log("Preparing Video");
                yield return null;}
            Debug.Log("Done Preparing Video");

            videoPlayer.Play();
        }else
        if(File.Exists(Application.streamingAssetsPath + "/customtracks/"+loading_folder+"/bg.jpg")
        || File.Exists(Application.streamingAssetsPath + "/customtracks/"+loading_folder+"/bg.png")){
            Debug.Log("Using JPG/PNG for background");

            string bg_image_path = Application.streamingAssetsPath + "/customtracks/"+loading_folder+"/bg.jpg";
            // When both image files exist, bg.jpg wins; bg.png is used only when there is no jpg.
            if(!File.Exists(bg_image_path)){
                bg_image_path = Application.streamingAssetsPath + "/customtracks/"+loading_folder+"/bg.png";
            }
            
            // Passing true asks for a non-readable texture, so its pixels are not kept for CPU
            // access.
            using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(bg_image_path, true))
            {
                yield return www.SendWebRequest();
                if (www.error != null) {
                    Debug.Log("ERROR LOADING IMAGE: "+www.error);
                }else{
                    Texture myTexture = DownloadHandlerTexture.GetContent(www);
                    // The raw image is set to opaque white so the loaded texture shows untinted.
                    bgimg.color = new Color(1,1,1,1);
                    bgimg.texture = myTexture;
                    myTexture = null;
                }
            }
        }
    }
}
