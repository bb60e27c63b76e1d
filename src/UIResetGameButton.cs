/*
 * On click, sets introLevelIntoFist to 0 and deletes saved progress for levels 1–40 and the eight
 * Level5Multiply flags. It then reopens the start panel, resets typeNum and reports a statistics
 * event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// 重置游戏
public class UIResetGameButton : MonoBehaviour , IPointerClickHandler {
	
	int starIndex = 1;
	void Start () {

	}
	public void OnPointerClick(PointerEventData data) {
		Logger.Log ("Reset The Game");

		PlayerPrefs.SetInt("introLevelIntoFist",0);
		
		for(int i=1;i<=40;i++){
			PlayerPrefs.DeleteKey("Level_"+i + "_Unlock");
			
			PlayerPrefs.DeleteKey("Level_"+i + "_BlueStoneCount");
			
			PlayerPrefs.DeleteKey("Level_"+i + "_MedallionCount");
			
			DeleteStar(i);	
		}
		//重置UpdateLevelMultiMap判定
		DeleteLevelMultiplyAndWinAnim();
		
		UGUIManager.Instance.OpenDialog (UGUIManager.DialogType.StartPanel, false);
		UGUIManager.Instance.typeNum=0;

		// 重置游戏按钮的次数
		UnityHelper.Unity_EventStatistics ("点击“重置游戏”的次数");
      

	}

	public void DeleteStar(int level){
		// starIndex steps 1..3 across recursive calls and is reset to 1, so the next level starts
		// fresh.
		if (starIndex <= 3) {
			PlayerPrefs.DeleteKey("Level_"+level+ "_Objective_"+starIndex+ "_Success");
			starIndex++;
			DeleteStar(level);
		} else {
			starIndex = 1;
		}
		
		
	}
	
	/// <summary>
	/// 清空序列帧播放 状态
	/// </summary>
	private void DeleteLevelMultiplyAndWinAnim(){
		// Deletes Level5Multiply_1 through Level5Multiply_8.
		for(int i=1;i<=8;i++){
			PlayerPrefs.DeleteKey("Level5Multiply_"+i);
		}
	}
}
