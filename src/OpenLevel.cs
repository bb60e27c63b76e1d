using UnityEngine;
using UnityEngine.EventSystems;

public class OpenLevel :MonoBehaviour,IPointerClickHandler
{
	int StarCount = 1;

	public void OnPointerClick(PointerEventData eventData)
	{
		for(int i = 1;i <= 40;i++)
		{
			PlayerPrefs.SetInt("Level_"+i + "_Unlock",1);
			PlayerPrefs.SetInt("Level_"+i + "_BlueStoneCount",100);
			
			PlayerPrefs.SetInt("Level_"+i + "_MedallionCount",100);
			
			DeleteStar(i);			
		}
	}
	
	//设置关卡星星全部获得
	private void DeleteStar(int L){
		if (StarCount <= 3) {
			PlayerPrefs.SetInt("Level_"+L+ "_Objective_"+StarCount+ "_Success",1);
			StarCount++;
			DeleteStar(L);
		} else {
			StarCount = 1;
		}
		
		
	}
}
