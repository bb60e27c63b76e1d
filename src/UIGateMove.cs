/*
 * One level button inside a gate group spawned by ScrollGate. Start reads the page (scrollIndex)
 * and the world digit (currentLevelFirstNum) to build the level number. It then checks that
 * level's unlock flag, marks multiples of 10 as boss levels, and removes the grey materials when
 * the level is unlocked or is level 1. Clicking an unlocked button sets the static isClick so
 * ScrollGate ignores that release, resets the page to 0 and loads the level after a 1 s mask.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIGateMove : MonoBehaviour, IPointerClickHandler{

    public int currentGateNum;
    public Sprite[] tex;
    public GameObject[] starImage;
    public Text levelNum;
    public Material grayMask;
    public Image[] grayImage;

    public Sprite[] bottomOutlineImage;
    public Sprite[] levelTextBottom;
    public Image bossHead;
    public GameObject corner;

    int gateImageNum;
    bool isLighten;
    Image spriteSelf;
    int _savedStarCount;
    int previousLevel;
    int levelFirstNum;
    int levelNumber;
    bool isUnlockedLevel;
    /// <summary>
    /// Shared with ScrollGate; every button's Start clears it, and a successful click sets it.
    /// </summary>
    public static bool isClick;

    // Use this for initialization
    void Start()
    {
        isClick = false;

        spriteSelf = GetComponent<Image>();
        gateImageNum = ScrollGate.scrollIndex;

        levelFirstNum = ScrollGate.instance.currentLevelFirstNum;
        ChangeGateImage();

        // World 0: page 0 uses the gate number (gate 3 gives 3), and page 1 adds 5 (gate 3 gives
        // 8).
        if (levelFirstNum == 0)
        {
            if (gateImageNum == 0)
            {
                levelNum.text = currentGateNum.ToString();
                previousLevel = currentGateNum - 1;
            }
            else if (gateImageNum == 1)
            {
                levelNum.text = (levelFirstNum + 5 + currentGateNum).ToString();
                previousLevel = gateImageNum + currentGateNum - 1;
            }
            
        }
        else
        {
            // Later worlds join the digit with the gate: world 2 page 4 gate 3 gives "23". An odd
            // page adds 5, so gate 2 gives "27", and gate 5 rolls over to "30".
            if (gateImageNum % 2 == 0)
            {
                levelNum.text = levelFirstNum.ToString() + currentGateNum.ToString();
                previousLevel = int.Parse(levelNum.text) - 1;
            }
            else
            {
                levelNum.text = levelFirstNum.ToString() + (currentGateNum + 5).ToString();
                if (currentGateNum == 5)
                {
                    levelNum.text = (levelFirstNum + 1).ToString() + 0.ToString();
                }
                previousLevel = int.Parse(levelNum.text) - 1;
            }          

        }
        levelNumber = int.Parse(levelNum.text);
        // The level counts as unlocked only when its saved flag is exactly 1.
        isUnlockedLevel = PlayerPrefs.GetInt("Level_" + levelNumber + "_Unlock", 0) == 1 ? true : false;
        // A boss marker appears only on multiples of 10 and only when both bossHead and corner are
        // assigned; the head shake loops without end.
        if (levelNumber % 10 ==0 && bossHead !=null && corner != null)
        {
            corner.SetActive(true);
            // Passes the unlock state to UIGateCornerChange before that object's Start reads it.
            UIGateCornerChange.isUnlocked = isUnlockedLevel;
            bossHead.gameObject.SetActive(true);
            bossHead.transform.DOShakeRotation(0.5f, 10, 10, 90).SetLoops(-1,LoopType.Yoyo);
        }

        string currentLevel = "Level_" + levelNum.text;

        _savedStarCount = GetSaveData.LevelStar(currentLevel);

        Mask();
    }
    public void ChangeGateImage()
    {
        // grayImage needs at least two entries: [0] for the number backing and [1] for the page
        // art.
        grayImage[1].sprite = tex[gateImageNum];
    }

    
    
    void Mask()
    {
        if (isUnlockedLevel)
        {
            MaskLight();
        }
        else if (levelNumber == 1)
        {
            MaskLight();
        }
        // Outline sprites are set whether or not the level is unlocked.
        ChangeOutlineColor();

    }

    void MaskLight()  //解锁关卡执行的函数
    {
        foreach (var image in grayImage)
        {
            image.material = null;
        }

        spriteSelf.material = null;
        if (bossHead != null)
        {
            bossHead.material = null;
        }
        
        isLighten = true;
        StarActive(_savedStarCount);
    }

    public void StarActive(int num)
    {
        for (int i = 0; i < num; i++)
        {
            starImage[i].SetActive(true);
        }
    }

    void ChangeOutlineColor()
    {
        // bottomOutlineImage is indexed by world digit 0 to 3; levelTextBottom needs a fifth
        // entry, [4], for boss levels.
        spriteSelf.sprite = bottomOutlineImage[levelFirstNum];
        if (levelNumber%10 ==0)
        {
            grayImage[0].sprite = levelTextBottom[4];
        }
        else
        {
            grayImage[0].sprite = levelTextBottom[levelFirstNum];
        }
       
    }

    public void OnPointerClick(PointerEventData data)
    {
       
        if (isLighten)
        {
            isClick = true;
            // Resets the page so the selector reopens on page 0.
            ScrollGate.scrollIndex = 0;
            StartCoroutine(LoadLevel());
            MainMenuSFX.Instance.PlaySFX();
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
        // Level 1 opens "Intro" only while introLevelIntoFist is not 1; that first launch sets it,
        // and later launches load "level_1".
        bool isIntroLevelIntoFist = PlayerPrefs.GetInt("introLevelIntoFist") == 1 ? false : true;
        if (levelNumber ==1 && isIntroLevelIntoFist)
        {
            PlayerPrefs.SetInt("introLevelIntoFist", 1);
            Application.LoadLevel("Intro");
        }
     
        else
        {
            Application.LoadLevel("level_" + levelNum.text);
        }

     
    }
}
