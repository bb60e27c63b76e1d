/*
 * A level button driven by GatePanel.clickNum. Its level is currentGateNum on world 0, and
 * otherwise clickNum × 10 + currentGateNum (clickNum 2 with gate 3 gives 23). It unlocks as gate 1
 * or when the previous level has at least one saved star. Unlocking hides the grey mask and shows
 * the saved stars. Click then loads the level's scene after a 1 s mask, or plays an error sound
 * when locked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIGateImageChange : MonoBehaviour {

    public int currentGateNum;
    public Sprite[] tex;
    public GameObject[] starImage;
    public Text levelNum;
    public GameObject grayMask;
    int gateImageNum;
    bool isLighten;
    Image spriteSelf;
    int _savedStarCount;
    int previousLevel;

	// Use this for initialization
	void Start () 
    {
        spriteSelf = GetComponent<Image>();
        gateImageNum =GatePanel.clickNum;
        ChangeGateImage();

        // On world 0 the level is the gate number itself, so gate 10 reads "10".
        if (gateImageNum == 0)
        {
            levelNum.text = currentGateNum.ToString();
            previousLevel = currentGateNum - 1;
        }
        else
        {
            levelNum.text = (gateImageNum * 10 + currentGateNum).ToString();
            previousLevel = gateImageNum * 10 + currentGateNum - 1;
        }

        string currentLevel = "Level_" + levelNum.text;

        _savedStarCount = GetSaveData.LevelStar(currentLevel);

        Mask();
	}
	public void ChangeGateImage()
    {
        spriteSelf.sprite = tex[gateImageNum];
    }

    void Mask()
    {
        if (currentGateNum > 1)
        {
            // Looks up stars saved for the level just before this one; zero keeps the button grey.
            int savedStarCount = GetSaveData.LevelStar("Level_" + previousLevel.ToString());
            if (savedStarCount >= 1)
            {
                MaskLight();
            }
               
        }

        else
        {
            MaskLight();
        }
     
    }

    void MaskLight()
    {
        grayMask.SetActive(false);      
        isLighten = true;       
        StarActive(_savedStarCount);
    }

    /// <summary>
    /// Turns on the first num star objects, so starImage needs at least as many entries as the
    /// saved count.
    /// </summary>
    public void StarActive(int num)
    {
        for (int i = 0; i < num; i++)
        {
            starImage[i].SetActive(true);
        }
    }

    public void Click()
    {
        if (isLighten)
        {
            StartCoroutine(LoadLevel());

            MainMenuSFX.Instance.PlaySFX();
            // Each valid click writes 2 to TutorialViewCount.
            PlayerPrefs.SetInt("TutorialViewCount", 2);
        }
        else
        {
            MainMenuSFX.Instance.PlayErrorSfx();
        }
    }

    IEnumerator LoadLevel()
    {

        UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
        yield return new WaitForSeconds(1f);

        if (gateImageNum == 0)
        {
            if (currentGateNum == 1)
            {
                // World 0's first gate opens the "Intro" scene instead of a numbered level.
                Application.LoadLevel("Intro");
            }
            else
            {
                Application.LoadLevel("level_" + currentGateNum);
            }

        }

        else
        {

            if (currentGateNum == 10)
            {
                // Gate 10 on world n loads "level_" + (n+1) + "0"; world 2 gives "level_30",
                // matching its label 30. Other gates concatenate the digits, so world 2 gate 3
                // loads "level_23".
                Application.LoadLevel("level_" + (gateImageNum + 1).ToString() + 0);
            }
            else
            {
                Application.LoadLevel("level_" + gateImageNum.ToString() + currentGateNum);
            }
        }
    }
}
