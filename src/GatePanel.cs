/*
 * Shows the chapter-select screen. Start clears GameManager.loadLevel and staggers the child entry
 * tweens. It then sums the Level_N_Unlock flags for levels 1 to 40, derives how many chapters are
 * open and hides that many lock masks. SelectGate opens the configured dialog and stores the
 * chapter in the static clickNum only for open chapters; otherwise it plays an error sound.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡窗口
/// </summary>
public class GatePanel : BaseDialog
{

    #region - private variable -

    private int gateTotalNum = 0;
    private int gateNum = 0;

    #endregion

    #region - public variable -

    public Transform[] childTrans;
    public AnimationCurve animPos;

    public UGUIManager.DialogType type;

    public GameObject[] maskImage;

    public static int clickNum = 0;

    #endregion

    #region - package that used -

    void Start()
    {
        GameManager.loadLevel = string.Empty;
        StartCoroutine(ChildMove());

        int _totalLevel = 0;
        for (int i = 1; i < 41; i++)
        {
            _totalLevel = _totalLevel + PlayerPrefs.GetInt("Level_" + i.ToString() + "_Unlock", 0);
        }

        gateTotalNum = _totalLevel;

        // Totals 0–9 open chapter 0, 10–19 chapter 1 and 20–29 chapter 2; anything higher opens
        // chapter 3. A total of 14 hides masks 0 and 1.
        if (gateTotalNum >= 0 && gateTotalNum <= 9)
        {
            gateNum = 0;
        }
        else if (gateTotalNum - 10 >= 0 && gateTotalNum - 10 <= 9)
        {
            gateNum = 1;
        }
        else if (gateTotalNum - 20 >= 0 && gateTotalNum - 20 <= 9)
        {
            gateNum = 2;
        }
        else
        {
            gateNum = 3;
        }

        for (int a = 0; a <= gateNum; a++)
        {
            // This guards only a null array; it still needs at least gateNum + 1 entries.
            if (maskImage != null)
            {
                maskImage[a].SetActive(false);
            }

        }
    }

    public void SelectGate(int num)
    {

        if (num <= gateNum)
        {
            UGUIManager.Instance.OpenDialog(type, false);
            clickNum = num;
            MainMenuSFX.Instance.PlaySFX();
        }
        else
        {
            MainMenuSFX.Instance.PlayErrorSfx();
        }
    }

    IEnumerator ChildMove()
    {
        int num = childTrans.Length;
        for (int i = 0; i < num; i++)
        {
            // Each child drops to world y 0 with an elastic ease, shrinks from 1.3 scale and fades
            // in, 0.1 s after the previous one.
            childTrans[i].DOMoveY(0f, 0.8f).SetEase(Ease.OutElastic);
            childTrans[i].DOScale(1.3f, 0.5f).From();
            childTrans[i].gameObject.AddComponent<CanvasGroup>().DOFade(0f, 0.6f).From().SetEase(Ease.InCubic);
            yield return new WaitForSeconds(0.1f);
        }
    }

    #endregion
}
