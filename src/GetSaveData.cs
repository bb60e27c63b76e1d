/*
 * Reads the saved progress from PlayerPrefs on each call: a level's stars are its objectives met
 * ("Level_N_Objective_k_Success" = 1, k = 1..3); worlds are levels 1-10, 11-20, 21-30, 31-40.
 */
using UnityEngine;

public static class GetSaveData
{
	public static int LevelStar(string levelName)
	{
		int stars = 0;
		for (int k = 1; k <= 3; k++)
			stars += PlayerPrefs.GetInt(levelName + "_Objective_" + k + "_Success", 0) == 1 ? 1 : 0;
		return stars;
	}

	public static int WorldTotalStar(int from, int to)
	{
		int stars = 0;
		for (int i = from; i <= to; i++)
			stars += LevelStar("Level_" + i);
		return stars;
	}

	public static int totalStar { get { return WorldTotalStar(1, 40); } }
	public static int world_1_TotalStar { get { return WorldTotalStar(1, 10); } }
	public static int world_2_TotalStar { get { return WorldTotalStar(11, 20); } }
	public static int world_3_TotalStar { get { return WorldTotalStar(21, 30); } }
	public static int world_4_TotalStar { get { return WorldTotalStar(31, 40); } }

	public static bool adFreeModeUnlocked { get { return PlayerPrefs.GetInt("HasUnlockedAdFreeMode", 0) == 1; } }
}
