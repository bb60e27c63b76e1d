/*
 * Gives every child Image a corner sprite based on ScrollGate.scrollIndex and the static
 * isUnlocked flag that UIGateMove sets for boss levels.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIGateCornerChange : MonoBehaviour {

    public Sprite[] corners;

    /// <summary>
    /// Read once in Start, so UIGateMove must set it before this object's first frame; OnDisable
    /// resets it to false for the next boss.
    /// </summary>
    public static bool isUnlocked;
	// Use this for initialization
	void Start () {
       
        int index = ScrollGate.scrollIndex;

        // When locked it uses corners[0]. When unlocked, odd pages 1, 3, 5 and 7 use corners[1] to
        // corners[4]. An even page while unlocked leaves the sprites unchanged.
        if (!isUnlocked)
        {
            CornerChange(0);
        }
        else if (index == 1)
        {
            CornerChange(1);
        }
        else if (index == 3)
        {
            CornerChange(2);
        }
        else if (index == 5)
        {
            CornerChange(3);
        }
        else if (index == 7)
        {
            CornerChange(4);
        }
	}

    void CornerChange(int indexChange)
    {
        foreach (Transform child in this.transform)
        {      
            child.GetComponent<Image>().sprite = corners[indexChange];
        }
    }
    void OnDisable()
    {
        isUnlocked = false;
    }
}
