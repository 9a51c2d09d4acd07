/*
 * Unlocks platform achievements through SteamUserStats and stores stats after each unlock; nothing
 * happens unless SteamManager reports it is initialized. checkAllCheevos reads the local save. The
 * play-all achievement is withheld while any named track still has "-" as its second entry. S_RANK
 * needs one track ranked "S", CARD_CHAMP needs all of the first 50 card slots non-zero, and
 * CARD_FRIEND follows a save flag.
 */
using Steamworks;

public static class AchievementSetter
{
	public static void setAchievement(string id)
	{
		if (SteamManager.Initialized)
		{
			SteamUserStats.SetAchievement(id);
			SteamUserStats.StoreStats();
		}
	}

	public static void checkCheevo(string id)
	{
		if (id == "PLAY_ALL_SONGS")
		{
			foreach (string[] track in GlobalVariables.localsave.data_trackscores)
			{
				if (track != null && !string.IsNullOrEmpty(track[0]) && track[1] == "-")
				{
					return;
				}
			}
			setAchievement(id);
		}
	}

	public static void checkSRankAchievement()
	{
		foreach (string[] track in GlobalVariables.localsave.data_trackscores)
		{
			if (track != null && !string.IsNullOrEmpty(track[0]) && track[1] == "S")
			{
				setAchievement("S_RANK");
				return;
			}
		}
	}

	public static void checkAllCheevos()
	{
		checkCheevo("PLAY_ALL_SONGS");
		checkSRankAchievement();
		int cardsowned = 0;
		for (int i = 0; i < 50; i++)
		{
			if (GlobalVariables.localsave.cardcollectionstatus[i] != 0)
			{
				cardsowned++;
			}
		}
		if (cardsowned >= 50)
		{
			setAchievement("CARD_CHAMP");
		}
		if (GlobalVariables.localsave.progression_demon_met)
		{
			setAchievement("CARD_FRIEND");
		}
	}
}
