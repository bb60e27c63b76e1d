/*
 * Runs the in-game HUD. Start tweens two buttons, the coin total and the pause button into view.
 * After a pause it runs a real-time 3-2-1 countdown before calling UGUIManager.FinishCountdown;
 * otherwise it finishes at once. The static isCountDownFinish gates PauseGame here and
 * ClickBackwords in EndPanel. Backward, subscribed to UGUIManager.GamePanel, tweens the HUD out
 * and destroys it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 游戏中窗口
/// </summary>
public class GamePanel : BaseDialog
{

    #region - public variable -

    public Transform coinTotal;
    public Transform pauseButton;

    public Transform[] button;
    public Transform upPos;
    public Transform downPos;

    public Text numText;

    /// <summary>
    /// Static so other panels can read it. It is reset to false each time a GamePanel starts.
    /// </summary>
    public static bool isCountDownFinish = false;

    public static System.Action<bool> TutorialsGamePanel;

    #endregion

    #region - private method -

    void Start()
    {
        isCountDownFinish = false;
        StateTransition(upPos.position, 0.6f, 1f, 0.5f, Ease.OutElastic, Ease.OutQuad);

        if (GameManager.Instance.gameHasPaused)
        {
            numText.gameObject.SetActive(true);
            StartCoroutine(CountDownText());
        }
        else
        {
            isCountDownFinish = true;
            UGUIManager.Instance.FinishCountdown();
        }
    }

    public void StateTransition(Vector3 pos, float duration, float alphaNum, float alphaDuration, Ease typeMove, Ease typeAlpha)
    {
        // Only the first two entries of button are animated.
        for (int i = 0; i < 2; i++)
        {
            button[i].DOMoveY(pos.y, duration).SetEase(typeMove).SetUpdate(true);
            button[i].GetComponent<Image>().DOFade(alphaNum, alphaDuration).SetEase(typeAlpha).SetUpdate(true);
        }
        coinTotal.GetComponent<CanvasGroup>().DOFade(alphaNum, alphaDuration).SetEase(typeAlpha).SetUpdate(true);
        // The pause button always fades over 0.1 s, whatever alphaDuration is.
        pauseButton.GetComponent<Image>().DOFade(alphaNum, 0.1f).SetEase(typeAlpha).SetUpdate(true);
    }

    private IEnumerator CountDownText()
    {

        // Real time is used so the countdown advances independently of Time.timeScale.
        float _currentTime = Time.realtimeSinceStartup;
        float _t = 0;
        float _duration = 1.26f;
        // 1.26 s split into thirds: "2" appears after 0.42 s and "1" after 0.84 s. The else-if
        // means "1" can only appear on a frame after "2".
        float _firstPoint = _duration / 3;
        float _secondPoint = ((_duration / 3) * 2);

        bool _printed_2 = false;
        bool _printed_1 = false;

        // If the level has not started, no digits show and the countdown completes immediately.
        if (GameManager.Instance.levelHasStarted)
        {
            numText.text = "3";

            while (_t < _duration)
            {
                _t = Time.realtimeSinceStartup - _currentTime;

                if (_t > _firstPoint && _printed_2 == false)
                {
                    _printed_2 = true;
                    numText.text = "2";
                }
                else if(_t > _secondPoint && _printed_1 == false)
                {
                    _printed_1 = true;
                    numText.text = "1";
                }

                yield return null;
            }
        }

        UGUIManager.Instance.FinishCountdown();
        numText.gameObject.SetActive(false);

        isCountDownFinish = true;
    }

    #endregion

    #region - public method -

    public void PauseGame()
    {
        // Pausing is ignored while the countdown is still running.
        if (isCountDownFinish)
        {
            UnityHelper.Unity_EventStatistics("游戏中点击“暂停”的次数");
            UnityHelper.Unity_PopAD();
            UIInGameInstantiate.instance.PauseOrEnd();
            if (TutorialsGamePanel != null)
                TutorialsGamePanel(false);
			UnityHelper.Switch = false;
        }
    }

    #endregion

    #region - package that not used -

    void Update()
    {
        // On the IG platform a non-empty m_PhoneStatic pauses like PauseGame, without the
        // statistics and ad calls. Clearing it makes this fire once per value.
        if (UnityHelper.m_PhoneStatic != null && UnityHelper.m_PhoneStatic != string.Empty&&UnityHelper.Current_PlatformType=="IG")
        {   
            Debug.Log("--------------");
            UIInGameInstantiate.instance.PauseOrEnd();
            if (TutorialsGamePanel != null)
                TutorialsGamePanel(false);
			UnityHelper.Switch = false;
            UnityHelper.m_PhoneStatic = string.Empty;
        }
    }

    public void Forward()
    {
        StateTransition(upPos.position, 0.6f, 1f, 0.6f, Ease.OutElastic, Ease.OutQuad);
    }

    #endregion

    #region - package that not private -

    private void OnEnable()
    {
        // Paired with the removals in OnDisable, so a destroyed HUD stops receiving these events.
        UGUIManager.GamePanel += Backward;
        MaskCanvas.GameOut += SwitchTrue;
    }

    private void OnDisable()
    {
        UGUIManager.GamePanel -= Backward;
        MaskCanvas.GameOut -= SwitchTrue;
    }
    public void SwitchTrue()
    {
        UnityHelper.Switch = true;
    }
    public void Backward()
    {
        StateTransition(downPos.position, 0.2f, 0f, 0.3f, Ease.InQuart, Ease.InQuad);
        DestoryObj();
    }

    #endregion

}
