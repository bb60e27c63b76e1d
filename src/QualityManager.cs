using UnityEngine;

public class QualityManager : MonoBehaviour
{
	//============================
	//======= Properties ======
	int processorCount
	{
		get{return SystemInfo.processorCount;}
	}
	
	
	
	//============================
	//======= Unity Methods ======
	void Awake()
	{
		// We can define the min/mid/max resolution and set the quality level based on our dimension criteria.
		SetQuality();
	}
	
	
	
	//============================
	//======= Custom Methods ======
	private void SetQuality()
	{
		int currentResWidth = Screen.width;

		if (processorCount == 1)										// this resolution details are not set in stone, choose what's best for your game
		{
			if (currentResWidth < 750)										// low resolution pc resource management
			{
				QualitySettings.SetQualityLevel (2, false);
			}
			else if (currentResWidth >= 750 && currentResWidth < 1150)		// mid resolution pc resource management
			{
				QualitySettings.SetQualityLevel (1, false);
			}
			else if (currentResWidth >= 1150)								// high resolution pc resource management
			{
				QualitySettings.SetQualityLevel (0, false);
			}
		}
		else if (processorCount >= 2)
		{
			if (currentResWidth < 1000)										// mid resolution PC
			{
				QualitySettings.SetQualityLevel (1, false);
			}
			else if (currentResWidth >= 1000)								// high resolution PC
			{
				QualitySettings.SetQualityLevel (0, false);
			}
		}
	}
}
