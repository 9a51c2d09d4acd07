/*
 * Shows a popup that lists up to 15 Steam leaderboard entries for one track, split into three
 * tabs. openWindow stores the board name and any pending score, resets the UI and calls
 * clickTab(0). clickTab picks the request type and calls connectToLeaderboards, which asks Steam
 * to find the board by name. OnLeaderboardFindResult stores the handle and may upload a score
 * through checkScore and UpdateScore, then GetLeaderBoardData downloads entries.
 * OnLeaderboardDownloadResult fills the rows or shows an error panel, while readytoclick and
 * tabs_locked gate input throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Steamworks;

public class LeaderboardManager : MonoBehaviour {
    /// <summary>
    /// The CallResult objects are kept as fields so their callbacks stay registered while Steam's
    /// asynchronous calls complete.
    /// </summary>
    private CallResult<LeaderboardFindResult_t> m_findResult = new CallResult<LeaderboardFindResult_t>();
    private CallResult<LeaderboardScoreUploaded_t> m_uploadResult = new CallResult<LeaderboardScoreUploaded_t>();
    private CallResult<LeaderboardScoresDownloaded_t> m_downloadResult = new CallResult<LeaderboardScoresDownloaded_t>();

    /// <summary>
    /// Filled by OnLeaderboardDownloadResult and read by populateScoreBoard; it is cleared at the
    /// start of each download result.
    /// </summary>
    List<LeaderboardData> LeaderboardDataset = new List<LeaderboardData>();
    /// <summary>
    /// Set from openWindow's trackref; it is used both as the Steam leaderboard name and as the
    /// match key for column 2 of the track data in checkScore.
    /// </summary>
    string leaderboardName = "";

    private SteamLeaderboard_t s_currentLeaderboard;
    /// <summary>
    /// Set true by the first find result even when that result failed; UpdateScore uploads nothing
    /// until it is set.
    /// </summary>
    private bool s_initialized = false;
    private ELeaderboardDataRequest requestType;
    
    public GameObject fullwindow;
    public Text txt_trackname;
    public CanvasGroup bgblocker;
    public GameObject loadingspinner;
    public GameObject scoreboard;
    public GameObject[] tabs = new GameObject[3];
    public GameObject[] errors = new GameObject[2];
    /// <summary>
    /// Filled in Awake from the first 15 children of scoreboard, so the scoreboard must have at
    /// least that many rows.
    /// </summary>
    GameObject[] scores = new GameObject[15];
    ScoreListing[] scorelistings = new ScoreListing[15];
    /// <summary>
    /// A positive value means an upload is pending; it is zeroed after checkScore so that later tab
    /// switches don't submit it again.
    /// </summary>
    private int score_to_submit;
    bool tabs_locked;
    /// <summary>
    /// The value 999 means no tab is selected, so clickTab(0) passes its different-tab test each
    /// time the window opens.
    /// </summary>
    int activetab;
    bool readytoclick = true;
    public bool window_open = false;
    public GameObject helppanel;

    AudioSource sfx = new AudioSource();
    public AudioClip[] clips = new AudioClip[3];

    public struct LeaderboardData {
        public string username;
        public int rank;
        public int score;
    }

    private struct ScoreListing {
        public Text txt_ranknum;
        public Text txt_username;
        public Text txt_score;
    }

    /// <summary>
    /// Each row child must hold Text components at child indices 1, 2 and 3 for rank, name and
    /// score.
    /// </summary>
    private void Awake() {
        fullwindow.SetActive(false);
        gameObject.SetActive(false);

        for (int i = 0; i < 15; i++) {
            scores[i] = scoreboard.transform.GetChild(i).gameObject;
            ScoreListing scorelisting = new ScoreListing();
            scorelisting.txt_ranknum = scoreboard.transform.GetChild(i).GetChild(1).GetComponent<Text>();
            scorelisting.txt_username = scoreboard.transform.GetChild(i).GetChild(2).GetComponent<Text>();
            scorelisting.txt_score = scoreboard.transform.GetChild(i).GetChild(3).GetComponent<Text>();
            scorelistings[i] = scorelisting;
        }

        sfx = GetComponent<AudioSource>();
        clearScoreboard();
    }

    private void playSfx(int clip_index) {
        sfx.clip = clips[clip_index];
        sfx.Play();
    }

    /// <summary>
    /// The window starts 1200 units below and slides up over 0.35s while the blocker fades to 0.75.
    /// Resetting activetab, readytoclick and tabs_locked before clickTab(0) makes the friends tab
    /// load on every open.
    /// </summary>
    public void openWindow(string trackref, string trackname, int score) {
        leaderboardName = trackref;
        score_to_submit = score;
        txt_trackname.text = trackname;
        bgblocker.alpha = 0;
        fullwindow.transform.localPosition = new Vector3(0, -1200, 0);
        errors[0].SetActive(false);
        errors[1].SetActive(false);
        errors[2].SetActive(false);
        helppanel.SetActive(false);
        clearScoreboard();
        gameObject.SetActive(true);
        fullwindow.SetActive(true);
        playSfx(0);
        LeanTween.moveLocalY(fullwindow, 0f, 0.35f).setEaseOutQuint();
        LeanTween.alphaCanvas(bgblocker, 0.75f, 0.35f).setEaseInOutQuad();
        activetab = 999;
        readytoclick = true;
        tabs_locked = false;
        clickTab(0);
    }
    /// <summary>
    /// Does nothing while readytoclick is false. The objects are deactivated by deacGameobjects
    /// once the 0.21s fade ends, just after the 0.2s slide. readytoclick stays false until the next
    /// openWindow.
    /// </summary>
    public void closeWindow() {
        if (readytoclick) {
            playSfx(2);
            window_open = false;
            readytoclick = false;
            LeanTween.moveLocalY(fullwindow, -1200f, 0.2f).setEaseInQuint();
            LeanTween.alphaCanvas(bgblocker, 0f, 0.21f).setEaseInOutQuad().setOnComplete((System.Action)deacGameobjects);
        }
    }
    private void connectToLeaderboards() {
        loadingspinner.SetActive(true);
        // Cancelling first keeps repeated calls from stacking a second rotation tween on the
        // spinner.
        LeanTween.cancel(loadingspinner);
        LeanTween.rotateAroundLocal(loadingspinner, new Vector3(0, 0, 1), -360, 1).setLoopClamp();
        // Without Steam, fail state 0 hides the spinner and locks every tab.
        if (!SteamManager.Initialized) {
            displayFailState(0); // no connection
            return;
        }

        SteamAPICall_t handle = SteamUserStats.FindLeaderboard(leaderboardName);
        m_findResult.Set(handle, OnLeaderboardFindResult);
    }

    void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool failure) {
        s_currentLeaderboard = pCallback.m_hSteamLeaderboard;
        s_initialized = true;
        // A board that is not found, a zero handle or an I/O failure all count as a missing board
        // (state 1). Any of these locks the tabs.
        if (pCallback.m_bLeaderboardFound == 0 || pCallback.m_hSteamLeaderboard.m_SteamLeaderboard == 0 || failure) {
            displayFailState(1); // no leaderboard data
        }
        else {
            tabs_locked = false;
            // if finished a song, check score and update if necessary
            if (score_to_submit > 0 && GlobalVariables.practicemode == 1) {
                checkScore(score_to_submit);
                score_to_submit = 0;
                GetLeaderBoardData();
            }
            else {
                GetLeaderBoardData();
            }
        }
    }

    private void deacGameobjects() {
        gameObject.SetActive(false);
        fullwindow.SetActive(false);
    }
    /// <summary>
    /// Blanks the text of all 15 rows and hides them, so stale entries never show during a new
    /// request.
    /// </summary>
    private void clearScoreboard() {
        foreach (ScoreListing s in scorelistings) {
            s.txt_ranknum.text = ("");
            s.txt_username.text = ("");
            s.txt_score.text = ("");
        }
        foreach (GameObject g in scores) {
            g.SetActive(false);
        }
    }

    /// <summary>
    /// The panel starts squashed to almost zero height and grows to full height in 0.1s; the call
    /// is ignored while the panel is already shown.
    /// </summary>
    public void clickHelp() {
        if (!helppanel.activeSelf) {
            playSfx(2);
            helppanel.transform.localScale = new Vector3(1, 0.0001f, 1);
            helppanel.SetActive(true);
            LeanTween.scaleY(helppanel, 1f, 0.1f).setEaseOutQuint();
        }
    }
    /// <summary>
    /// Shrinks the panel in 0.1s; deachelp deactivates it later through Invoke.
    /// </summary>
    public void closeHelp() {
        LeanTween.scaleY(helppanel, 0.0001f, 0.1f).setEaseOutQuint();
        playSfx(2);
        Invoke("deachelp", 1.95f);
    }
    private void deachelp() {
        helppanel.SetActive(false);
    }
    /// <summary>
    /// Only the first 15 entries are shown. Each row unfolds 10ms after the one above it, so row 14
    /// starts 0.14s late. The "n0" format adds group separators, so 12345 becomes "12,345" under an
    /// English culture.
    /// </summary>
    private void populateScoreBoard() {
        clearScoreboard();
        for (int i = 0; i < LeaderboardDataset.Count; i++) {
            if (i<15) {
                ScoreListing s = scorelistings[i];
                s.txt_ranknum.text = (LeaderboardDataset[i].rank.ToString());
                s.txt_username.text = (LeaderboardDataset[i].username).ToString();
                s.txt_score.text = (LeaderboardDataset[i].score.ToString("n0"));
                scores[i].SetActive(true);
                scores[i].transform.localScale = new Vector3(1, 0.0001f, 1);
                LeanTween.scaleY(scores[i], 1, 0.2f).setDelay(i * 0.01f).setEaseOutBounce();
            }
        } 
    }
    /// <summary>
    /// The click is ignored for the tab already active, during the 0.5s cooldown, or while tabs are
    /// locked. The first accepted click after opening plays clip 0 and sets window_open; later
    /// clicks play clip 2. An index outside 0 to 2 leaves requestType unchanged.
    /// </summary>
    public void clickTab(int tabindex) {
        if (tabindex != activetab && readytoclick && !tabs_locked) {
            if (!window_open) {
                playSfx(0);
                window_open = true;
            }
            else {
                playSfx(2);
            }
            clearScoreboard();
            errors[0].SetActive(false);
            errors[1].SetActive(false);
            errors[2].SetActive(false);
            readytoclick = false;
            Invoke("reactivateClicks", 0.5f);
            if (tabindex == 0) { // friends
                requestType = ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends;
            }
            else if (tabindex == 1) { // around user
                requestType = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser;
            }
            else if (tabindex == 2) { // global
                requestType = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal;
            }
            activetab = tabindex;
            animateTab(tabindex);
            connectToLeaderboards();
        }
    }

    /// <summary>
    /// Passing 999 greys all three tabs. Otherwise the chosen tab's arrow turns yellow and springs
    /// from a stretched scale, its name returns to full size, and the other tabs dim and shrink to
    /// 0.8.
    /// </summary>
    private void animateTab(int tabindex) {
        if (tabindex != 999) {
            GameObject arrow = tabs[tabindex].transform.GetChild(2).gameObject;
            LeanTween.cancel(arrow);
            arrow.transform.localScale = new Vector3(1.2f, 3.5f, 1);
            LeanTween.scale(arrow, new Vector3(1, 1, 1), 0.2f).setEaseOutQuart();
            tabs[tabindex].transform.GetChild(2).GetComponent<Image>().color = new Color(1, 1, 0, 1);

            GameObject boardname = tabs[tabindex].transform.GetChild(0).gameObject;
            LeanTween.cancel(boardname);
            LeanTween.scale(boardname, new Vector3(1, 1, 1), 0.2f).setEaseOutBounce();
            boardname.transform.GetComponent<Text>().color = new Color(1, 1, 1, 1);
        }

        for (int i = 0; i < 3; i++) {
            if (i != tabindex) {
                tabs[i].transform.GetChild(2).GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                GameObject boardname = tabs[i].transform.GetChild(0).gameObject;
                LeanTween.cancel(boardname);
                LeanTween.scale(boardname, new Vector3(0.8f, 0.8f, 1), 0.2f).setEaseOutQuart();
                boardname.transform.GetComponent<Text>().color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
        }
    }
    private void reactivateClicks() {
        readytoclick = true;
    }

    /// <summary>
    /// Worked cases: with a stored best of 5000, a score of 7000 uploads 1, while a score of 3000
    /// uploads 3000. If no track matches, or the row has no index 10, the score is uploaded
    /// unchanged.
    /// </summary>
    void checkScore(int score) {
        int newscore = score;

        // loop through the local track data until we find a track that matches the track we're playing
        for (int i = 0; i < GlobalVariables.data_tracktitles.Length; i++) {
            if (GlobalVariables.data_tracktitles[i][2] == leaderboardName) {

                if (GlobalVariables.data_tracktitles[i].Length > 10) {
                    // at element 10 it stores personal best score, so that becomes our new comparison score
                    int localscore = int.Parse(GlobalVariables.data_tracktitles[i][10]);

                    // if our new score beats the previous high score, we throw that into the leaderboard submission
                    // otherwise the leaderboard submission will just end up submitting the current score, even if it was lower
                    if (newscore > localscore) {

                        // if the leaderboard score that we send to steam is 1, it will only update one time, not repeatedly
                        // that way, steam honors first-time clears but honors personal bests via the main game's local files
                        newscore = 1;
                    }
                }
                // local save file not created yet? it's a new record then!
                break;
            }
        }
        // send the leaderboard update
        UpdateScore(newscore);
    }

    void UpdateScore(int score) {
        // the leaderboard currently only sorts high scores from highest to lowest
        if (!s_initialized) {
            return;
        }
        // KeepBest makes Steam keep the higher of the stored and uploaded scores. An upload of 1
        // therefore only adds an entry when the user has none yet.
        SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(s_currentLeaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, null, 0);
        m_uploadResult.Set(handle, OnLeaderboardUploadResult);
    }

    /// <summary>
    /// The state number is also the index into errors. States 0 and 1 lock the tabs and grey them
    /// all. State 2 leaves the tabs usable, so another tab can still be tried. The panel pops in
    /// from near zero scale over 0.5s.
    /// </summary>
    void displayFailState(int whichstate) {
        LeanTween.cancel(loadingspinner);
        loadingspinner.SetActive(false);

        // whichstate==0 is no steam connection
        // whichstate==1 is whole leaderboard doesn't exist
        // whichstate==2 is no scores on leaderboard yet
        if (whichstate!=2) {
            tabs_locked = true;
            animateTab(999);
        }
        errors[whichstate].transform.localScale = new Vector3(0.001f,0.001f,1);
        errors[whichstate].SetActive(true);
        LeanTween.scale(errors[whichstate], new Vector3(1,1,1), 0.5f).setEaseOutBounce();
    }

    private void OnLeaderboardUploadResult(LeaderboardScoreUploaded_t pCallback, bool failure) {
    }

    public void GetLeaderBoardData(int entries = 15) {
        SteamAPICall_t handle;

        // Any other request type returns without a download. The global request asks for ranks 1
        // to entries. Around-user asks for 7 ranks on either side of the user, up to 15 rows with
        // the user in the middle.
        switch (requestType) {
            default:
                return;
            case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal: // -------------------
                handle = SteamUserStats.DownloadLeaderboardEntries(s_currentLeaderboard, requestType, 1, entries);
                m_downloadResult.Set(handle, OnLeaderboardDownloadResult);
                break;
            case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser: // ---------
                handle = SteamUserStats.DownloadLeaderboardEntries(s_currentLeaderboard, requestType, -7, 7);
                m_downloadResult.Set(handle, OnLeaderboardDownloadResult);
                break;
            case ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends: //--------------------
                handle = SteamUserStats.DownloadLeaderboardEntries(s_currentLeaderboard, requestType, 1, entries);
                m_downloadResult.Set(handle, OnLeaderboardDownloadResult);
                break;
        }
    }

    private void OnLeaderboardDownloadResult(LeaderboardScoresDownloaded_t pCallback, bool failure) {
        LeaderboardDataset.Clear();
        for (int i = 0; i < pCallback.m_cEntryCount; i++) {
            LeaderboardEntry_t entry;
            SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, i, out entry, null, 0);
            LeaderboardData leaderboardentry;
            // The rank shown is the global rank, even on the friends tab.
            leaderboardentry.username = SteamFriends.GetFriendPersonaName(entry.m_steamIDUser);
            leaderboardentry.rank = entry.m_nGlobalRank;
            leaderboardentry.score = entry.m_nScore;
            LeaderboardDataset.Add(leaderboardentry);
        }
        
        LeanTween.cancel(loadingspinner);
        loadingspinner.SetActive(false);

        // A board with zero entries shows state 2 instead of rows.
        if (pCallback.m_cEntryCount > 0) {
            populateScoreBoard();
        }
        else {
            displayFailState(2);
        }
    }
}
