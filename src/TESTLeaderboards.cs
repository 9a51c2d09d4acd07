/*
 * Tests the Steam leaderboard round trip. A coroutine finds a board, uploads a score to it and
 * logs the resulting global rank. It waits frame by frame on each asynchronous Steam call result,
 * using completion flags that the callbacks set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Steamworks;

public class TESTLeaderboards : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Invoke finds the method by its name string, so renaming startdelayed silently stops the
        // one-second delayed call.
        Invoke("startdelayed", 1);
        if (SteamManager.Initialized)
        {
            string personaname = SteamFriends.GetPersonaName();
        }
    }

    private void startdelayed()
    {
    }

    /// <summary>
    /// Must be run through StartCoroutine, because calling it directly only creates the iterator
    /// and executes none of its body.
    /// </summary>
    public IEnumerator setScore(string boardname, int newscore)
    {
        if (!SteamManager.Initialized)
        {
            Debug.Log("SteamManager is not initialized.");
            yield break;
        }

        Debug.Log("Finding " + boardname + " leaderboard.");
        bool error = false;

        SteamLeaderboard_t highScoreLeaderboard = new SteamLeaderboard_t();
        bool findLeaderboardCallCompleted = false;
        var findLeaderboardRequest = SteamUserStats.FindLeaderboard(boardname);
        // The callback runs later, when Steam dispatches call results, so it only records the
        // outcome in captured locals and sets the completion flag last.
        CallResult<LeaderboardFindResult_t>.Create().Set(findLeaderboardRequest, (LeaderboardFindResult_t leaderboardFindResult, bool failure) =>
        {
            if (!failure && leaderboardFindResult.m_bLeaderboardFound == 1)
            {
                highScoreLeaderboard = leaderboardFindResult.m_hSteamLeaderboard;
            }
            else
            {
                error = true;
            }

            findLeaderboardCallCompleted = true;
        });

        // Yields one frame per pass until the callback sets the flag, with no time limit.
        while (!findLeaderboardCallCompleted)
        {
            yield return null;
        }

        if (error)
        {
            Debug.Log("Error finding "+boardname+" leaderboard");
            yield break;
        }

        Debug.Log("Uploading score to " + boardname + " leaderboard.");
        LeaderboardScoreUploaded_t leaderboardScore = new LeaderboardScoreUploaded_t();
        bool uploadLeaderboardScoreCallCompleted = false;
        // KeepBest makes Steam keep whichever of the stored and new scores ranks better under the
        // board's sort order. The empty array with a count of 0 attaches no extra details.
        var uploadLeaderboardScoreRequest = SteamUserStats.UploadLeaderboardScore(highScoreLeaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, newscore, new int[0], 0);
        CallResult<LeaderboardScoreUploaded_t>.Create().Set(uploadLeaderboardScoreRequest, (LeaderboardScoreUploaded_t scoreUploadedResult, bool failure) =>
        {
            if (!failure && scoreUploadedResult.m_bSuccess == 1)
            {
                leaderboardScore = scoreUploadedResult;
            }
            else
            {
                error = true;
            }

            uploadLeaderboardScoreCallCompleted = true;
        });

        while (!uploadLeaderboardScoreCallCompleted)
        {
            yield return null;
        }

        if (error)
        {
            Debug.Log("Error uploading to High Score leaderboard.");
            yield break;
        }

        // m_bScoreChanged is 1 only when this upload replaced the stored entry. In either case,
        // m_nGlobalRankNew holds the rank after the upload.
        if (leaderboardScore.m_bScoreChanged == 1)
        {
            Debug.Log(string.Format("New high score! Global rank #{0}.", leaderboardScore.m_nGlobalRankNew));
        }
        else
        {
            Debug.Log(string.Format("A previous score was better. Global rank #{0}.", leaderboardScore.m_nGlobalRankNew));
        }
    }
}
