using UnityEngine;
using SGZPJBInterface;

public class ManagerLanuch : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		UnityHelper.Unity_EventStatistics("打开游戏主界面");
	}
}
