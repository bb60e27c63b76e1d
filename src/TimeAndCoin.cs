/*
 * Fills the level summary texts from saved objective data: the best time as mm:ss, the best
 * blue-stone count, and a fixed red count of 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeAndCoin : MonoBehaviour
{
	public Text timeText;
	public Text blueCoinText;
	public Text redCoinText;

	void Start()
	{
		int bestTime = LoadObjectiveXMLData.LoadFromXml(GameManager.Instance.levelName, "time");
		// A best time of 125 seconds gives 2 minutes and 5 seconds, shown as 02:05.
		int bestMinutes = Mathf.FloorToInt(bestTime / 60f);
		int bestSeconds = Mathf.FloorToInt(bestTime - bestMinutes * 60);
		string niceTime = string.Format("{0:00}:{1:00}", bestMinutes, bestSeconds);
		timeText.text = niceTime;
		
		int bestBlue = LoadObjectiveXMLData.LoadFromXml(GameManager.Instance.levelName, "blueStone");
		blueCoinText.text = bestBlue.ToString();
		redCoinText.text = "3";
	}
}
