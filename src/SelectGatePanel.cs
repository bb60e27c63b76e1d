/*
 * Gate selection dialog whose ten click handlers forward to the UIGateImageChange at the matching
 * index, so gateClick needs at least ten entries for all of them to work. FullStar writes
 * PlayerPrefs success flags for all three objectives of a ten-level block, choosing the block from
 * the saved per-world star totals.
 */
using UnityEngine;
using Assets.Scripts.UGUIScripts.UIScripts.Dialogs;

public class SelectGatePanel : BaseDialog
{
    public UIGateImageChange[] gateClick;

    void Start()
    {
        GameManager.loadLevel = string.Empty;
    }

    public void Gate1OnClick()
    {
        gateClick[0].Click();
    }

    public void Gate2OnClick()
    {
        gateClick[1].Click();
    }

    public void Gate3OnClick()
    {
        gateClick[2].Click();
    }

    public void Gate4OnClick()
    {
        gateClick[3].Click();
    }

    public void Gate5OnClick()
    {
        gateClick[4].Click();
    }

    public void Gate6OnClick()
    {
        gateClick[5].Click();
    }

    public void Gate7OnClick()
    {
        gateClick[6].Click();
    }

    public void Gate8OnClick()
    {
        gateClick[7].Click();
    }

    public void Gate9OnClick()
    {
        gateClick[8].Click();
    }

    public void Gate10OnClick()
    {
        gateClick[9].Click();
    }

    /// <summary>
    /// Picks the last world that has stars before the first world without any. World 1 at zero
    /// gives 0; world 1 non-zero with world 2 at zero gives 1; all four non-zero give 4. Chapter 0
    /// writes nothing, since the private overload handles only 1 to 4.
    /// </summary>
    public void FullStar()
    {
        int chapter = 0;
        if (GetSaveData.world_1_TotalStar == 0) { }
        else  if (GetSaveData.world_2_TotalStar == 0)
        {
            chapter = 1;
        }
        else if (GetSaveData.world_3_TotalStar == 0)
        {
            chapter = 2;
        }
        else if (GetSaveData.world_4_TotalStar == 0)
        {
            chapter = 3;
        }
       
        else
            chapter = 4;

        FullStar(chapter);
    }

    /// <summary>
    /// Each branch covers levels (iGate - 1) * 10 + 1 to iGate * 10. For example, iGate 2 sets keys
    /// such as "Level_11_Objective_1_Success" to 1 for Level_11 through Level_20. Values outside 1
    /// to 4 write nothing.
    /// </summary>
    private void FullStar(int iGate)
    {
        if (iGate == 1)
        {
            for (int i = 0; i < 10; i++)
            {
                int number = (iGate - 1) * 10 + i + 1;
                string levelName = "Level_" + number.ToString();

                PlayerPrefs.SetInt(levelName + "_Objective_1_Success", 1);
                PlayerPrefs.SetInt(levelName + "_Objective_2_Success", 1);
                PlayerPrefs.SetInt(levelName + "_Objective_3_Success", 1);
            }
        }
        else if (iGate == 2)
        {
            for (int i = 0; i < 10; i++)
            {
                int number = (iGate - 1) * 10 + i + 1;
                string levelName = "Level_" + number.ToString();

                PlayerPrefs.SetInt(levelName + "_Objective_1_Success", 1);
                PlayerPrefs.SetInt(levelName + "_Objective_2_Success", 1);
                PlayerPrefs.SetInt(levelName + "_Objective_3_Success", 1);
            }
        }
        else if (iGate == 3)
        {
            for (int i = 0; i < 10; i++)
            {
                int number = (iGate - 1) * 10 + i + 1;
                string levelName = "Level_" + number.ToString();

                PlayerPrefs.SetInt(levelName + "_Objective_1_Success", 1);
                PlayerPrefs.SetInt(levelName + "_Objective_2_Success", 1);
                PlayerPrefs.SetInt(levelName + "_Objective_3_Success", 1);
            }
        }
        else if (iGate == 4)
        {
            for (int i = 0; i < 10; i++)
            {
                int number = (iGate - 1) * 10 + i + 1;
                string levelName = "Level_" + number.ToString();

                PlayerPrefs.SetInt(levelName + "_Objective_1_Success", 1);
                PlayerPrefs.SetInt(levelName + "_Objective_2_Success", 1);
                PlayerPrefs.SetInt(levelName + "_Objective_3_Success", 1);
            }
        }
    }


}
