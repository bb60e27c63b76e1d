/*
 * Decides from the saved star total whether a numbered gate is open, and can mark every objective
 * of a gate's ten levels as completed in PlayerPrefs. OpenCurGate is static, so other code can use
 * it without an instance.
 */
using UnityEngine;
public class OpenGate : MonoBehaviour {

    /// <summary>
    /// Gate number checked by OpenCurGate; only 1 to 8 can return true.
    /// </summary>
    public int curGate;
  
	// Use this for initialization
	void Start () {
        OpenCurGate(curGate);
	}
	
	// Update is called once per frame
	void Update () {
	 
    
	}


    /// <summary>
    /// Gate 1 is always open; gates 2 to 8 need strictly more stars than 10, 25, 35, 50, 65, 80 and
    /// 100 in turn, so exactly 10 stars leaves gate 2 shut and 11 opens it. Any other number,
    /// including 0 or negatives, returns false.
    /// </summary>
    public static bool OpenCurGate(int iLockGate)
    {
        if (iLockGate == 1)
        {
            return true;
        }
        if (iLockGate == 2)
        {
            if (GetSaveData.totalStar > 10)
            {
                return true;
            }
            return false;
        }
        if (iLockGate == 3)
        {
            if (GetSaveData.totalStar > 25)
            {
                return true;
            }
            return false;
        }
        if (iLockGate == 4)
        {
            if (GetSaveData.totalStar > 35)
            {
                return true;
            }
            return false;
        }
        if (iLockGate == 5)
        {
            if (GetSaveData.totalStar > 50)
            {
                return true;
            }
            return false;
        }
        if (iLockGate == 6)
        {
            if (GetSaveData.totalStar > 65)
            {
                return true;
            }
            return false;
        }
        if (iLockGate == 7)
        {
            if (GetSaveData.totalStar > 80)
            {
                return true;
            }
            return false;
        }
        if (iLockGate == 8)
        {
            if (GetSaveData.totalStar > 100)
            {
                return true;
            }
            return false;
        }
        return false;
    }


    bool CongratulationsGate(int iLockGate)
    {
        if (iLockGate % 5 == 0)
        {
            return true;
        }
        return true;
    }

    /// <summary>
    /// Only gates 1 to 4 write anything; other numbers fall through every branch.
    /// </summary>
    void FullStar(int iGate)
    {
        if (iGate == 1)
        {
            for (int i = 0; i < 10; i++)
            {
                // Each gate covers ten consecutive levels: gate 3 gives (3 − 1) × 10 + 0 + 1 = 21
                // up to 30.
                int level = (iGate - 1) * 10 + i + 1;
                string str = "Level_" + level.ToString();
                // Keys take the form Level_N_Objective_K_Success, and all three objectives are set
                // to 1.
                PlayerPrefs.SetInt(str + "_Objective_1_Success", 1);
                PlayerPrefs.SetInt(str + "_Objective_2_Success", 1);
                PlayerPrefs.SetInt(str + "_Objective_3_Success", 1);

            }
        }
        else if (iGate == 2)
        {
            for (int i = 0; i < 10; i++)
            {
                int level = (iGate - 1) * 10 + i + 1;
                string str = "Level_" + level.ToString();
                PlayerPrefs.SetInt(str + "_Objective_1_Success", 1);
                PlayerPrefs.SetInt(str + "_Objective_2_Success", 1);
                PlayerPrefs.SetInt(str + "_Objective_3_Success", 1);

            }
        }
        else if (iGate == 3)
        {
            for (int i = 0; i < 10; i++)
            {
                int level = (iGate - 1) * 10 + i + 1;
                string str = "Level_" + level.ToString();
                PlayerPrefs.SetInt(str + "_Objective_1_Success", 1);
                PlayerPrefs.SetInt(str + "_Objective_2_Success", 1);
                PlayerPrefs.SetInt(str + "_Objective_3_Success", 1);

            }
        }
        else if (iGate == 4)
        {
            for (int i = 0; i < 10; i++)
            {
                int level = (iGate - 1) * 10 + i + 1;
                string str = "Level_" + level.ToString();
                PlayerPrefs.SetInt(str + "_Objective_1_Success", 1);
                PlayerPrefs.SetInt(str + "_Objective_2_Success", 1);
                PlayerPrefs.SetInt(str + "_Objective_3_Success", 1);
            }
        }
    }
}
