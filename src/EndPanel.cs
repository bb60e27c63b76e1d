/*
 * Shows the end-of-level or pause panel. Start slides the title and background in and counts
 * successful objectives as stars. It reorders the objective rows by that count and sends a
 * statistics event. When GameManager.reachFinish is set, ChildMove slides the buttons in and
 * StarFX animates stars against the previously recorded count, then updates the PlayerPrefs unlock
 * flags. Otherwise Update staggers the pause buttons in using real time. PlayBackwords, subscribed
 * to UGUIManager.PausePanel, swaps isBack and the curve so the same TweenPos calls run outward.
 * All tweens use SetUpdate(true), so they advance independently of Time.timeScale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EndPanel : BaseDialog
{

    #region - public variable -

    /// <summary>
    /// ClickBackwords invokes this with true, and only after the game panel's countdown has
    /// finished.
    /// </summary>
    public static System.Action<bool> TutorialsDisplay = null;

    /// <summary>
    /// Raised with true at the end of Start and with false in PlayBackwords.
    /// </summary>
    public static event System.Action<bool> OnPauseTheGame;

    public Text levelName;

    /// <summary>
    /// Update uses entries 0 to 2. ChildMove walks every entry but index 2 and keeps only one of
    /// entries 3 and 4 visible, so the finished case needs at least five entries.
    /// </summary>
    public Transform[] childTrans;
    public Transform titleTrans;
    public Transform mainBackground;
    /// <summary>
    /// Only indices 0 (buttons), 1 (title) and 3 (background) are read, and TweenPos uses only
    /// their y.
    /// </summary>
    public Transform[] targetPos;

    /// <summary>
    /// Indexed from 0 up to the star count, which is at most 3.
    /// </summary>
    public Transform[] stars;
    public Transform[] starsLight;
    public Transform threeStars;

    /// <summary>
    /// animPos drives the entry tweens. PlayBackwords swaps in animBack through animCurve, which
    /// TweenPos reads.
    /// </summary>
    public AnimationCurve animPos;
    public AnimationCurve animBack;

    public AudioClip sfx;
    public AudioClip _buttonClick;

    public Transform keyTotal;
    public Transform levelFailure;

    #endregion

      #region - private variable -

    /// <summary>
    /// Copied from GameManager.reachFinish in Start. True selects the finished layout with stars,
    /// false the pause layout.
    /// </summary>
    private bool isEnd;
    /// <summary>
    /// False during entry and true after PlayBackwords. TweenPos then drops From(), so objects move
    /// toward the targets instead of arriving from them.
    /// </summary>
    private bool isBack;
    private AnimationCurve animCurve;

    /// <summary>
    /// These form a real-time stopwatch for Update, so the stagger does not depend on
    /// Time.timeScale.
    /// </summary>
    private float timeAtLastFrame;
    private float timeAtCurrentFrame;
    private float deltaTime;
    private float progressTime;

    private bool isPause;
    private bool isClickBackwords;

    /// <summary>
    /// -1 means no pause child shown yet. It is incremented before use, so the first child handled
    /// is index 0.
    /// </summary>
    private int indexAdd = -1;

    /// <summary>
    /// Number of successful objectives, 0 to 3, counted by CallPanel.
    /// </summary>
    private int starsLength;
    /// <summary>
    /// Star count recorded earlier by UIInGameInstantiate. StarFX compares it with starsLength to
    /// decide which stars to animate.
    /// </summary>
    private int oldStarsLength;

    private bool canLoadNextLevel;

    private int levelNum;

    /// <summary>
    /// Each weight is 0, or 3 when its objective succeeded. They order the rows and their sum (0,
    /// 3, 6 or 9) is sent to LevelEventFilter.
    /// </summary>
    private int _objective_1_Weight;
    private int _objective_2_Weight;
    private int _objective_3_Weight;

    /// <summary>
    /// Start overwrites these with the roots' own positions, so they act as the three row slots.
    /// </summary>
    private Vector3 _objective_1_Point = new Vector3(-304f, -100f, 0f);
    private Vector3 _objective_2_Point = new Vector3(-4f, -55f, 0f);
    private Vector3 _objective_3_Point = new Vector3(-55f, -91f, 0f);

    #endregion

    #region - public variable -

    public GameObject _objective_1_Root;
    public GameObject _objective_2_Root;
    public GameObject _objective_3_Root;

    #endregion

    #region - private function -

    void Start()
    {
        isBack = false;
        animCurve = animPos;
        isEnd = GameManager.Instance.reachFinish;

        timeAtLastFrame = Time.realtimeSinceStartup;
        // Slot positions must be captured before CallPanel, because SortObjectiveGameObjectsRoots
        // moves the roots onto these slots.
        _objective_1_Point = _objective_1_Root.transform.localPosition;
        _objective_2_Point = _objective_2_Root.transform.localPosition;
        _objective_3_Point = _objective_3_Root.transform.localPosition;

        TweenPos(titleTrans, targetPos[1].position, 1f, 0.6f, Ease.OutCubic);
        TweenPos(mainBackground, targetPos[3].position, 0.4f, 0.4f, Ease.InCirc);

        oldStarsLength = UIInGameInstantiate.instance.oldStarsNum;

        // CallPanel must run before StarFX or StarAppear, because it sets starsLength.
        CallPanel();

        if (isEnd)
        {
            levelNum = GameManager.Instance.levelId;

            // The fifth level of each chapter allows the next level only if OpenCurGate passes for
            // its chapter. Level 40 always allows it.
            if (levelNum % 5 == 0)
            {
                // Integer division happens before FloorToInt: level 15 gives 14/5 = 2, plus 1, so
                // chapter 3.
                int _bLevel = Mathf.FloorToInt((levelNum - 1) / 5) + 1;
                canLoadNextLevel = GameManager.Instance.OpenCurGate(_bLevel);
                if (levelNum == 40) canLoadNextLevel = true;
            }
            else
                canLoadNextLevel = true;
			
			StartCoroutine(ChildMove(targetPos[0].position, 0.4f, Ease.OutCubic));
            StartCoroutine(StarFX());
        }
        else
        {
            // Pause mode: Update staggers the children in, and the stars already earned appear
            // without animation.
            isPause = true;
            StarAppear(starsLength);
        }
		
		if (OnPauseTheGame != null)
            OnPauseTheGame(true);
		
        PlayFX();
    }

    void Update()
    {
        // Runs only while isPause is set, either by Start in pause mode or by PlayBackwords on a
        // pause panel.
        if (isPause)
        {
            timeAtCurrentFrame = Time.realtimeSinceStartup;
            deltaTime = timeAtCurrentFrame - timeAtLastFrame;
            timeAtLastFrame = Time.realtimeSinceStartup;
            progressTime += deltaTime;

            // Every 0.13 s one more child is tweened. After index 2 the run stops and indexAdd
            // resets to -1, so PlayBackwords can replay it outward.
            if (progressTime > 0.13f)
            {
                progressTime = 0f;
                indexAdd++;
                // On the way back the children are already active and are only tweened.
                if (!isBack) childTrans[indexAdd].gameObject.SetActive(true);
                TweenPos(childTrans[indexAdd], targetPos[0].position, 0.6f, 0.6f, Ease.OutCubic);
                if (indexAdd >= 2)
                {
                    isPause = false;
                    indexAdd = -1;
                }
            }
        }
    }

    IEnumerator ChildMove(Vector3 targetPos, float yieldTime, Ease type)
    {
        yield return new WaitForSeconds(yieldTime);
        int count = childTrans.Length;
        for(int i = 0; i < count; i++)
        {
            // Index 2 is skipped. In each pass, child 4 is hidden when the next level can load and
            // child 3 otherwise; a child is re-hidden right after its own activation, so only one
            // of the two stays visible.
            if (i == 2) continue;
            childTrans[i].gameObject.SetActive(true);
            TweenPos(childTrans[i], targetPos, 0.6f, 0.6f, type);
            if (!canLoadNextLevel)
                childTrans[3].gameObject.SetActive(false);
            else
                childTrans[4].gameObject.SetActive(false);
            // This 0.13 s stagger matches the pause-mode step in Update.
            yield return new WaitForSeconds(0.13f);
        }
    }

    private void TweenPos(Transform trans, Vector3 targetPosition, float duration, float alphaDuration, Ease easeType)
    {
        // Keeps the object's current x and takes only the target's y, so each element moves
        // vertically.
        Vector3 _target = new Vector3(trans.position.x, targetPosition.y, 0f);
        // On entry, From() starts the object at the target y and animates it back to its laid-out
        // position.
        if(!isBack)
            trans.DOMove(_target, duration).SetUpdate(true).From().SetEase(animCurve);
        else
            trans.DOMove(_target, duration).SetUpdate(true).SetEase(animCurve);

        // The first call on a transform adds a CanvasGroup and fades it in from 0. Later calls
        // find that group and fade it out to 0, which the backward pass relies on.
        if (trans.GetComponent<CanvasGroup>() != null)
            trans.GetComponent<CanvasGroup>().DOFade(0f, alphaDuration).SetUpdate(true).SetEase(easeType);
        else
            trans.gameObject.AddComponent<CanvasGroup>().DOFade(0f, alphaDuration).SetUpdate(true).From().SetEase(easeType);
    }

    private IEnumerator StarFX()
    {
        int starsNum = starsLength;
        // With no earlier stars, all stars are animated. With an equal or higher earlier count,
        // that count is shown statically. With a lower count, e.g. old 1 and new 3, star 0 is
        // shown at once and stars 1 and 2 are animated over a 0.7 s wait.
        if (oldStarsLength <= 0)
        {
            yield return new WaitForSeconds(0.55f);

            StartCoroutine(StarsFXCurrent(0, starsNum));

            // StarsFXCurrent spends 0.4 s per star. This wait of 0.35 s per star lets the unlock
            // logic start slightly before the last star settles.
            yield return new WaitForSeconds(starsNum * 0.35f);
        }
        else if (oldStarsLength >= starsNum)
        {
            yield return null;
            StarAppear(oldStarsLength);
            yield return new WaitForSeconds(0.39f);
        }
        else if (oldStarsLength < starsNum)
        {
            StarAppear(oldStarsLength);
            yield return new WaitForSeconds(0.55f);

            StartCoroutine(StarsFXCurrent(oldStarsLength, starsNum));
            yield return new WaitForSeconds((starsNum - oldStarsLength) * 0.35f);
        }

        // Starts at 1 and adds each 0/1 unlock flag for levels 1 to 40.
        int _unlockedLevels = 1;
        for (int i = 1; i < 41; i++)
        {
            _unlockedLevels = _unlockedLevels + PlayerPrefs.GetInt("Level_" + i.ToString() + "_Unlock", 0);
        }

        // Chapter of the furthest unlocked level: a count of 12 gives 11/5 + 1 = 3.
        int curSelectLevel = Mathf.FloorToInt((_unlockedLevels - 1) / 5) + 1;

        int indexSelf = Mathf.FloorToInt((levelNum - 1) / 5) + 1;

        // Marks a chapter as having had its fifth level finished. GetInt returns 0 while the key
        // is unset.
        bool isLevel5MultiplyUnset = PlayerPrefs.GetInt("Level5Multiply_" + indexSelf) == 0;

        if (levelNum % 5 == 0 && isLevel5MultiplyUnset)
        {
            PlayerPrefs.SetInt("Level5Multiply_" + indexSelf, 1);
        }

        bool isTotalStars = GameManager.Instance.OpenCurGate(curSelectLevel);
        bool islevel5Multiply = PlayerPrefs.GetInt("Level5Multiply_" + curSelectLevel) == 1 ? true : false;

        if (levelNum < 40)
        {
            // When the furthest chapter's gate passes and its fifth level is done, the next
            // chapter's first level is unlocked: chapter 2 unlocks level 11, and nextBigLevelText
            // becomes 3.
            if (isTotalStars == true && islevel5Multiply == true)
            {
                nextBigLevelText = curSelectLevel + 1;
                keyTotal.gameObject.SetActive(true);

                int nextBigLevel = curSelectLevel * 5 + 1;
                PlayerPrefs.SetInt("Level_" + nextBigLevel + "_Unlock", 1);
            }
            else if(curSelectLevel == indexSelf && levelNum % 5 == 0)
            {
                levelFailure.gameObject.SetActive(true);
            }
        }

        // Ordinary levels unlock their successor directly; fifth levels rely only on the chapter
        // gate above.
        if (levelNum % 5 != 0)
            GameManager.Instance.SetNextLevelUnLock();
    }

    private IEnumerator StarsFXCurrent(int startNum, int endNum)
    {
        // Pitch rises by 0.25 per star, so the first star plays at 1.1.
        float pitch = 0.85f;
        for (int s = startNum; s < endNum; s++)
        {
            pitch = pitch + 0.25f;

            stars[s].gameObject.SetActive(true);
            stars[s].DOScale(2.5f, 0.3f).From().SetEase(Ease.OutQuint).SetUpdate(true);
            AudioManager.Instance.PlaySFX(sfx, SoundType.SFX, 1f, pitch, true);

            yield return new WaitForSeconds(0.1f);

            starsLight[s].gameObject.SetActive(true);
            // An infinite yoyo loop keeps each lit star pulsing for as long as the panel exists.
            starsLight[s].GetComponent<Image>().DOFade(0.3f, 1f).SetLoops(-1, LoopType.Yoyo);

            yield return new WaitForSeconds(0.3f);
        }

        // The three-star badge appears only when the animation runs through the third star.
        if (endNum == 3)
        {
            threeStars.gameObject.SetActive(true);
            threeStars.DOScale(1.5f, 0.3f).From().SetEase(Ease.OutQuint).SetUpdate(true);
        }
    }

    private void StarAppear(int starCount)
    {
        // starCount must not exceed stars.Length.
        for (int a = 0; a < starCount; a++)
            stars[a].gameObject.SetActive(true);
    }

    private void CallPanel()
    {
        if (ObjectiveManager.Instance.objective_1_Success)
        {
            // Each success adds 3 weight and one star, so the weight sum is three times the star
            // count.
            _objective_1_Weight = _objective_1_Weight + 3;
            starsLength++;
        }

        if (ObjectiveManager.Instance.objective_2_Success)
        {
            _objective_2_Weight = _objective_2_Weight + 3;
            starsLength++;
        }

        if (ObjectiveManager.Instance.objective_3_Success)
        {
            _objective_3_Weight = _objective_3_Weight + 3;
            starsLength++;
        }

        LevelEventFilter(_objective_1_Weight + _objective_2_Weight + _objective_3_Weight);

        SortObjectiveGameObjectsRoots();
    }

    private void SortObjectiveGameObjectsRoots()
    {
        Dictionary<GameObject, int> dict = new Dictionary<GameObject, int>(3);
        dict.Add(_objective_1_Root, _objective_1_Weight);
        dict.Add(_objective_2_Root, _objective_2_Weight);
        dict.Add(_objective_3_Root, _objective_3_Weight);

        List<KeyValuePair<GameObject, int>> myList = dict.ToList();

        // Sorts in descending weight, so completed objectives take the first slots. List.Sort is
        // not stable, so the order among equal weights is not guaranteed.
        myList.Sort((firstPair, nextPair) =>
        {
            return nextPair.Value.CompareTo(firstPair.Value);
        });

        // If only objective 3 succeeded, its root takes the first slot and the other two fill
        // slots 2 and 3.
        var _firstKey = myList.ElementAt(0).Key;
        _firstKey.transform.localPosition = _objective_1_Point;

        var _secondKey = myList.ElementAt(1).Key;
        _secondKey.transform.localPosition = _objective_2_Point;

        var _thirdKey = myList.ElementAt(2).Key;
        _thirdKey.transform.localPosition = _objective_3_Point;
    }

    private void TimeEventFilter(int _txtMinutes, int _txtSeconds)
    {
        if (_txtMinutes == 1 && (_txtMinutes <= 2))
        { 
        }
    }

    public void PlayBackwords()
    {
        isBack = true;

        // A pause panel replays the Update stagger outward, while a finished panel replays
        // ChildMove with no delay.
        if (!isEnd)
            isPause = true;
        else
            StartCoroutine(ChildMove(targetPos[0].position, 0f, Ease.InCubic));

        animCurve = animBack;

        TweenPos(titleTrans, targetPos[1].position, 0.5f, 0.6f, Ease.InCubic);
        TweenPos(mainBackground, targetPos[3].position, 0.4f, 0.5f, Ease.OutCirc);
			if (OnPauseTheGame != null)
                OnPauseTheGame(false);
        PlayFX();
        DestoryEndPanel();
    }

    public void ClickBackwords()
    {
        UnityHelper.Unity_EventStatistics("暂停后点击“继续游戏”的次数");

        // Resuming is ignored until the game panel's countdown has completed.
        if (GamePanel.isCountDownFinish)
        {
            UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GamePanel, true);
			UnityHelper.Switch = true;
            if (TutorialsDisplay != null)
                TutorialsDisplay(true);
        }
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled panel no longer reacts to
        // PausePanel.
        UGUIManager.PausePanel += PlayBackwords;
    }

    private void OnDisable()
    {
        UGUIManager.PausePanel -= PlayBackwords;
    }

    public void RestartGame()
    {
        // The time scale is restored first so the scaled WaitForSeconds and the reload run at
        // normal speed.
        Time.timeScale = 1f;
        StartCoroutine(RestartGameMask());
    }

    private IEnumerator RestartGameMask()
    {
        UnityHelper.Unity_EventStatistics("暂停后点击“重玩”的次数");
        UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
        // Yields once so the mask can open before the level restarts.
        yield return new WaitForSeconds(0f);
        GameManager.Instance.RestartLevel();
    }

    public void LoadMainMenu()
    {
        UnityHelper.Unity_EventStatistics("暂停后点击“返回主菜单”的次数");
        Time.timeScale = 1f;
        StartCoroutine(MainMenuMask());
    }

    private IEnumerator MainMenuMask()
    {
        UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
        yield return new WaitForSeconds(0f);
        GameManager.Instance.LoadMainMenu();
    }

    public void LoadNextLevel()
    {
		UnityHelper.Switch = false;
        Time.timeScale = 1f;
        StartCoroutine(NextLevelMask());
    }

    private IEnumerator NextLevelMask()
    {
        UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
        yield return new WaitForSeconds(0f);
        GameManager.Instance.LoadNextLevel();
    }

    private void PlayFX()
    {
        AudioManager.Instance.PlaySFX(_buttonClick, SoundType.SFX, 1f, 1f, true);
    }

    private void LevelEventFilter(int StarCount)
    {
        string _levelName = Application.loadedLevelName;
        // Expects a scene name of the form Level_N; int.Parse throws on any other name.
        int _level = int.Parse(_levelName.Replace("Level_", string.Empty));

        float _bigLevel = _level / 5f;

        int _bigLevelInt = 0;
        // Chapter number: level 12 gives 2.4, so chapter 3. Level 3 gives chapter 1 and level 10
        // gives chapter 2.
        if (_bigLevel > 1 && _level % 5 != 0) 
            _bigLevelInt = (int)_bigLevel + 1;
        else if (_level % 5 != 0) 
            _bigLevelInt = 1;
        else
            _bigLevelInt = (int)_bigLevel;

        int _levelInChapter = _level;

        // Levels 1 to 5 keep their own number. The rest map to their position within the chapter,
        // e.g. 17 maps to 2.
        if (_level == 6 || _level == 11 || _level == 16 || _level == 21 || _level == 26 || _level == 31 || _level == 36) { _levelInChapter = 1; }
        else if (_level == 7 || _level == 12 || _level == 17 || _level == 22 || _level == 27 || _level == 32 || _level == 37) { _levelInChapter = 2; }
        else if (_level == 8 || _level == 13 || _level == 18 || _level == 23 || _level == 28 || _level == 33 || _level == 38) { _levelInChapter = 3; }
        else if (_level == 9 || _level == 14 || _level == 19 || _level == 24 || _level == 29 || _level == 34 || _level == 39) { _levelInChapter = 4; }
        else if (_level == 10 || _level == 15 || _level == 20 || _level == 25 || _level == 30 || _level == 35 || _level == 40) { _levelInChapter = 5; }

        // Weight sums 9, 6 and 3 report 3, 2 and 1 stars; a sum of 0 reports nothing.
        if (StarCount == 9)
        {
            UnityHelper.Unity_EventStatistics("“第" + _bigLevelInt + "章第" + _levelInChapter + "关”" + 3 + "星过关");
        }
        else if (StarCount == 6)
        {
            UnityHelper.Unity_EventStatistics("“第" + _bigLevelInt + "章第" + _levelInChapter + "关”" + 2 + "星过关");
        }
        else if (StarCount == 3)
        {
            UnityHelper.Unity_EventStatistics("“第" + _bigLevelInt + "章第" + _levelInChapter + "关”" + 1 + "星过关");
        }
    }

    /// <summary>
    /// Set by StarFX to the chapter that was just unlocked.
    /// </summary>
    public static int nextBigLevelText = 0;

    #endregion
}
