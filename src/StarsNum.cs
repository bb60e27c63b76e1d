/*
 * Fills the attached Text with the player's total stars against the stars needed for the next
 * chapter. The text is in Chinese or English and says there are not enough stars yet.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsNum : MonoBehaviour {
	
	void Start () {
		int TotalStars = GetSaveData.totalStar;
		int StarsNeedNum = NumberCollect( );
		Text StarsNumText = GetComponent<Text> ();
		if (UILocalization.instance.currentLanguage == "zh_cn") {
			
			StarsNumText.text = "当前星星数为 <Color=Yellow>"+TotalStars+"/"+StarsNeedNum+"</Color> \n星星数量不足，无法解锁下一章，请继续努力！！";
			
		} else {
			
			StarsNumText.text = "The current number of stars is <Color=Yellow>"+TotalStars+"/"+StarsNeedNum+"</Color>, \ncan not unlock the next chapter, \nplease continue to work hard!";
			
		}
	}
	/// <summary>
	/// Sums the unlock flags of levels 1–40 from PlayerPrefs, adds one, and maps that index to a
	/// star threshold in steps of five levels.
	/// </summary>
	private int NumberCollect(){
		
		int NumberOfStarsNeeded = 0;//需要关卡获星的数字
		
		int numberOfStars = GetSaveData.totalStar;//当前总的获星数
		
		int LevelNum = 0;
		for (int i = 1; i <41; i++) {
			LevelNum +=PlayerPrefs.GetInt("Level_" + (i).ToString() + "_Unlock",0);
		}
		int LevelIndex = LevelNum +1;
		
		// Example: 12 unlocked levels give index 13, which falls in 11–15, so 30 stars are needed;
		// index 36 or above needs 120.
		if (LevelIndex <= 5) {
			NumberOfStarsNeeded = 10;
		} else if (5<LevelIndex && LevelIndex <= 10) {
			NumberOfStarsNeeded = 20;
		} else if (10<LevelIndex && LevelIndex <= 15) {
			NumberOfStarsNeeded = 30;
		} else if (15<LevelIndex && LevelIndex <= 20) {
			NumberOfStarsNeeded = 45;
		} else if (20<LevelIndex && LevelIndex <= 25) {
			NumberOfStarsNeeded = 60;
		} else if (25<LevelIndex && LevelIndex <= 30) {
			NumberOfStarsNeeded = 80;
		} else if (30<LevelIndex && LevelIndex <= 35) {
			NumberOfStarsNeeded = 110;
		} else {
			NumberOfStarsNeeded = 120;
		}
		
		return NumberOfStarsNeeded;
		
	}
}
