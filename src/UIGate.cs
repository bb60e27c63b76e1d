/*
 * Works out how many worlds are open from the saved level unlock flags, hides that many lock
 * masks, and lets SelectGate open the configured dialog only for open worlds.
 */
using UnityEngine;

public class UIGate : MonoBehaviour {

    public UGUIManager.DialogType type;
    public GameObject[] maskImage;
    int gateNum;
    public int gateTotalNum = 12;
    public static int gateSelfNum;
    public static int totalGateNum;
    public static int clickNum;
	// Use this for initialization
	void Start () {
        int totalLevelNum = 0;
        // Counts the Level_1 to Level_40 unlock flags. The result maps to a world: 0 to 9 gives 0,
        // 10 to 19 gives 1, 20 to 29 gives 2, and anything else gives 3. For example, 14 gives
        // gateNum 1 and hides masks 0 and 1.
        for (int i = 1; i < 41; i++)
        {
            totalLevelNum += PlayerPrefs.GetInt("Level_" + i.ToString() + "_Unlock", 0);
        }
        gateTotalNum = totalLevelNum;
        if (gateTotalNum >= 0 && gateTotalNum < 10)
        {
           

            gateNum = 0;
        }
        else if (gateTotalNum - 10 >= 0 && gateTotalNum - 10 < 10)
        {
          
            gateNum = 1;
        }
        else if (gateTotalNum - 20 >= 0 && gateTotalNum - 20 < 10)
        {
         
            gateNum = 2;
        }
        else 
        {
            gateNum = 3;
        }

        gateSelfNum = gateNum;
        totalGateNum = gateTotalNum;
        // maskImage needs at least gateNum + 1 entries.
        for(int i=0;i<=gateNum;i++)
        {
            if (maskImage != null)
            {
                maskImage[i].SetActive(false);
            }
        }
	}

    /// <summary>
    /// Stores the chosen world in GatePanel.clickNum, which UIGateImageChange reads when its
    /// buttons start.
    /// </summary>
    public void SelectGate(int num)
    {
        if (num <= gateNum)
        {
            UGUIManager.Instance.OpenDialog(type, false);
            GatePanel.clickNum = num;
            MainMenuSFX.Instance.PlaySFX();
        }
        else
        {
            MainMenuSFX.Instance.PlayErrorSfx();
        }
    }
}
