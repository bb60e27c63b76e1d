/*
 * Revive dialog shown after a level is failed. It offers a free revive while free revives remain,
 * otherwise a paid revive while GameManager.Relifecount is below six, plus a way back to the main
 * menu. OnEnable picks the texts and button state. ShowConfigWindow either opens a confirmation
 * window on the "IG" platform or goes straight to CheckGetLife, which spends a free revive or
 * falls through to GetLife's purchase. ReturnHome records a give-up statistic, and MainMenuMask
 * then raises the static isRelife flag that SceneConfig reads on the main menu to open the gate
 * panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Scripts.UGUIScripts.UIScripts.Dialogs;

namespace Assets.Scripts.UGUIScripts.UIScripts.Dialogs
{
    public class RelifeDialog : BaseDialog
    {
        public Text TextRelife;
        public Text txtButton;
        public Text backButton;
        public GameObject imgButton;
        public Material matNoColor;
        public GameObject configWindow;
        public Text textIG;
        /// <summary>
        /// Static so it survives the scene change: MainMenuMask sets it true, and SceneConfig reads
        /// and clears it on the main menu. Start also clears it whenever this dialog starts.
        /// </summary>
        public static bool isRelife = false;
        bool VideoAD = false;

        /// <summary>
        /// Button label size depends on the UI language: 55 under "zh_cn", 45 for any other
        /// language.
        /// </summary>
        void Start()
        {
            isRelife = false;
            UnityHelper.Unity_GetVideoAD();
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                txtButton.fontSize = 55;
                backButton.fontSize = 55;
            }
            else
            {
                txtButton.fontSize = 45;
                backButton.fontSize = 45;
            }
        }

        /// <summary>
        /// Runs each time the dialog is shown, and sets bBuyClick, which GetLife requires before
        /// buying. With no free revives left, the paid texts are used; once Relifecount reaches 6,
        /// the buy image is hidden and the message switches to the limit text. The video cache
        /// handler is subscribed only in this paid branch.
        /// </summary>
        void OnEnable()
        {
           UnityHelper.bBuyClick = true;
           if(UnityHelper.Instance.FreeReLifeCount<=0)
           {
               txtButton.text = UILocalization.instance.Get("Button/Relife");
               TextRelife.text = UILocalization.instance.Get("Message/Relife");         
               if (GameManager.Relifecount < 6)
               {
                   imgButton.SetActive(true);
               }
               else
               {
                   imgButton.SetActive(false);
                   TextRelife.text = UILocalization.instance.Get("Message/SingleBureauRaised");
               }
               UnityHelper.CacheVideoEvent+=UnityHelper_CacheVideoEvent;
           }
           else
           {
               txtButton.text = UILocalization.instance.Get("Button/FreeRelife");
               // The localized free-revive message is a format string, and the remaining count
               // fills its first placeholder.
               TextRelife.text = string.Format(UILocalization.instance.Get("Message/FreeRelife"), UnityHelper.Instance.FreeReLifeCount); 
           }
           
        } 
		void UnityHelper_CacheVideoEvent (string strParam)
		{
			Debug.Log (VideoAD);
	             
        }
        /// <summary>
        /// Removing the handler does no harm even when OnEnable took the free branch and never
        /// added it.
        /// </summary>
        void OnDisable()
        {
            UnityHelper.CacheVideoEvent -= UnityHelper_CacheVideoEvent;
        }

        /// <summary>
        /// On platform "IG" the confirmation window fades in over 0.3 s with the current message
        /// copied into it, and the revive waits for its button. Any other platform revives at once.
        /// </summary>
        public void ShowConfigWindow()
        {
            if (UnityHelper.Current_PlatformType == "IG")
            {
                configWindow.SetActive(true);
                configWindow.GetComponent<CanvasGroup>().DOFade(1f, 0.3f).SetEase(Ease.Linear);
                textIG.text = TextRelife.text;
            }
            else
                CheckGetLife();
        }

        /// <summary>
        /// The window is deactivated only when the 0.3 s fade completes, so the fade stays visible.
        /// </summary>
        public void CloseConfigWindow()
        {
            configWindow.GetComponent<CanvasGroup>().DOFade(0f, 0.3f).OnComplete(() =>
            {
                configWindow.SetActive(false);
            });
        }

        /// <summary>
        /// Free revives are spent before any purchase. A positive FreeReLifeCount goes to
        /// GameManager.Free_ReLife and sends a usage statistic; zero or below falls through to the
        /// paid GetLife.
        /// </summary>
        public void CheckGetLife()
        {
            if (UnityHelper.Instance.FreeReLifeCount <= 0)
            {
                GetLife();
            }
            else
            {
                GameManager.Instance.Free_ReLife();
                UnityHelper.Unity_EventStatistics("使用复活卷轴复活次数");
            }
        }

        /// <summary>
        /// Buys only when bBuyClick is set and fewer than six revives are used; at 6 or more it
        /// returns before billing or statistics. Two click statistics follow the billing call. On
        /// "IG" the confirmation window then fades out over 0.2 s and is deactivated.
        /// </summary>
        public void GetLife()
        {
            if (UnityHelper.bBuyClick)
            {
                Debug.Log(VideoAD);
                if (GameManager.Relifecount >= 6)
                    return;
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item1");
                UnityHelper.Unity_EventStatistics("点击购买复活次数");
                UnityHelper.Unity_EventStatistics("点击付费复活次数");
                if (UnityHelper.Current_PlatformType == "IG")
                {
                    configWindow.GetComponent<CanvasGroup>().DOFade(0f, 0.2f).OnComplete(() =>
                    {
                        configWindow.SetActive(false);
                    });
                }
            }
        }

        /// <summary>
        /// Derives the chapter and in-chapter position from a scene named "Level_&lt;n&gt;", with
        /// five levels per chapter, for the give-up statistic. A scene name of any other form makes
        /// int.Parse throw.
        /// </summary>
        public void ReturnHome()
        {
            string Level = Application.loadedLevelName;
            int n = int.Parse(Level.Replace("Level_", string.Empty));
            float chapterFraction = n / 5f;
            int Chapter = 0;
            // Examples: n = 7 gives 1.4 with remainder 2, so chapter 2. n = 3 gives chapter 1. n =
            // 10 has remainder 0 and gives 10 / 5 = chapter 2.
            if(chapterFraction > 1 && (n % 5) != 0)
            {
                Chapter = (int)chapterFraction + 1;
            }
            else if ((n % 5) != 0)
            {
                Chapter = 1;
            }
            else
            {
                Chapter = (int)chapterFraction;
            }
            // Levels 6 to 40 map to their position 1-5 within the chapter, e.g. 7 and 37 both
            // become 2. Levels 1 to 5 already equal their position and keep n, as do values above
            // 40.
            float Order = n;
            if (Order == 6 || Order == 11 || Order == 16 || Order == 21 || Order == 26 || Order == 31 || Order == 36)
            {
                Order = 1;
            }
            else if (Order == 7 || Order == 12 || Order == 17 || Order == 22 || Order == 27 || Order == 32 || Order == 37)
            {
                Order = 2;
            }
            else if (Order == 8 || Order == 13 || Order == 18 || Order == 23 || Order == 28 || Order == 33 || Order == 38)
            {
                Order = 3;
            }
            else if (Order == 9 || Order == 14 || Order == 19 || Order == 24 || Order == 29 || Order == 34 || Order == 39)
            {
                Order = 4;
            }
            else if (Order == 10 || Order == 15 || Order == 20 || Order == 25 || Order == 30 || Order == 35 || Order == 40)
            {
                Order = 5;
            }
            UnityHelper.Unity_EventStatistics("“第" + Chapter + "章第" + Order + "关”的放弃次数");

            StartCoroutine(MainMenuMask());
        }

        /// <summary>
        /// Sets the main-menu gate scroller to the zero-based chapter: levelIndex is n - 1 and the
        /// division is integer, so n = 7 gives 6 / 5 = 1 and n = 5 gives 0. isRelife is raised
        /// before the mask opens and the main menu loads, so SceneConfig there opens the gate panel
        /// instead of the start panel.
        /// </summary>
        IEnumerator MainMenuMask()
        {
            string sceneName = Application.loadedLevelName;
            int levelIndex = int.Parse(sceneName.Replace("Level_", string.Empty)) - 1;
            int index = Mathf.FloorToInt(levelIndex / 5);
            ScrollGate.scrollIndex = index;

            RelifeDialog.isRelife = true;
            UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);

            // Yields once before loading, after the mask dialog has been instantiated.
            yield return new WaitForSeconds(0);
            GameManager.Instance.LoadMainMenu();
        }
    }
}
