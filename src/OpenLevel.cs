/*
 * On click, writes PlayerPrefs marking levels 1–40 unlocked, each with 100 blue stones, 100
 * medallions and all three objectives succeeded.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenLevel :MonoBehaviour,IPointerClickHandler
{
	int starIndex = 1;

	public void OnPointerClick(PointerEventData eventData)
	{
		for(int i = 1;i <= 40;i++)
		{
			PlayerPrefs.SetInt("Level_"+i + "_Unlock",1);
			PlayerPrefs.SetInt("Level_"+i + "_BlueStoneCount",100);
			
			PlayerPrefs.SetInt("Level_"+i + "_MedallionCount",100);
			
			SetStar(i);			
		}
	}
	
	//设置关卡星星全部获得
	private void SetStar(int level){
		// Recursion walks starIndex 1..3, then resets it to 1 for the next level.
		if (starIndex <= 3) {
			PlayerPrefs.SetInt("Level_"+level+ "_Objective_"+starIndex+ "_Success",1);
			starIndex++;
			SetStar(level);
		} else {
			starIndex = 1;
		}
		
		
	}
}
