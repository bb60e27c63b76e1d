/*
 * Handles gift-code redemption. Clicking this object fades the window in. CloseExchangeWindow
 * checks the entry (not empty, exactly 10 characters, network reachable), sends it through
 * UnityHelper, shows a busy overlay and arms a 7-second timeout. The reply arrives as "type|count"
 * through UnityHelper.ConvertCodeEvent while this object is enabled. OnConvertCode then disarms
 * the timeout and CheckExchangeResult grants the item or reports the outcome. Each message picks
 * Chinese or English by whether the current language is "zh_cn", and RestoreTips brings back the
 * prompt 3 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIExchange : MonoBehaviour, IPointerClickHandler {

    public GameObject exchangeWindow;
    public InputField inputText;
    public Text tipsLable;

    CanvasGroup group;
    /// <summary>
    /// Stays true only while a sent request awaits its reply; OnDelayTimeout acts only if it is
    /// still true.
    /// </summary>
    private bool TimeDelaySwitch = true;
    public GameObject Z_CircleBackground;
    /// <summary>
    /// Set in Start rather than Awake, so it is null until this object's first frame.
    /// </summary>
    public static UIExchange instance;
    void Start()
    {
        instance = this;
        // The window must carry a CanvasGroup for the fades.
        group = exchangeWindow.GetComponent<CanvasGroup>();
    }

    void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable means a disabled panel gets no
        // replies and the handler is never added twice.
        UnityHelper.ConvertCodeEvent +=OnConvertCode;
    }

    void OnDisable()
    {
        UnityHelper.ConvertCodeEvent -= OnConvertCode;
    }

    public void OnPointerClick(PointerEventData data)
    {
        // Alpha goes to 0 before activation, so the window does not appear at full opacity before
        // the fade.
        group.alpha = 0;
        exchangeWindow.SetActive(true);
        group.DOFade(1, 0.3f).SetEase(Ease.Linear);
    }

    public void CloseExchangeWindow()
    {     
        // The timer is armed before validation. Each failed check clears the flag, so that timeout
        // does nothing. CancelInvoke restarts the 7 s from the latest press.
        TimeDelaySwitch = true;
        CancelInvoke("OnDelayTimeout");
        Invoke("OnDelayTimeout", 7.0f);

        string str = inputText.text;
        if (str == string.Empty)
        {
            TimeDelaySwitch = false;
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "兑换码不能为空";
            }
            else
            {
                tipsLable.text = "Giftcode cannot be empty.";
            }
            
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(RestoreTips());
            return;
        }
        // Length is counted in characters, so a 9-character entry is rejected here.
        if (str.Length != 10)
        {
            TimeDelaySwitch = false;
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "您输入的兑换码位数错误";
            }
            else
            {
                tipsLable.text = "You entered the wrong giftcode.";   
            }
            
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(RestoreTips());
            return;
        }

        // Only this branch leaves the flag true, so only a sent request can time out.
        if (UnityHelper.IsNetWork())
        {

            UnityHelper.Unity_ConvertCode(str);
            Z_CircleBackground.SetActive(true);
        }
        else
        {
            TimeDelaySwitch = false;
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "请检查您的网络是否畅通无阻.";
            }
            else
            {
                tipsLable.text = "Please check whether your network unimpeded.";
            }
            
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(RestoreTips());
        }

    }


    /// <summary>
    /// Runs 7 s after the last claim press; it hides the overlay and shows the network message only
    /// if no reply has cleared the flag.
    /// </summary>
    public void OnDelayTimeout()
    {
       
        if (TimeDelaySwitch == true)
        {
            Z_CircleBackground.SetActive(false);
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "请检查您的网络是否畅通无阻.";
            }
            else
            {
                tipsLable.text = "Please check your network.";
            }
            
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(RestoreTips());
        }
    }

    /// <summary>
    /// 判断玩家兑换的类型与数量
    /// </summary>
    /// <param name="strParam">类型与数量拼接的字符串</param>
    public void OnConvertCode(string strParam)
    {
        TimeDelaySwitch = false;
        // Expects at least one '|': "z|3" gives type "z" and count "3", and any further parts are
        // ignored.
        string[] typeAndCount = strParam.Split(new char[] { '|' });
        string itemType = typeAndCount[0];
        string itemCount = typeAndCount[1];
        
        Z_CircleBackground.SetActive(false);
        CheckExchangeResult(itemType, itemCount);
    }
    /// <summary>
    /// 兑换之后的返回结果判断
    /// </summary>
    /// <param name="itemType">兑换物的类型</param>
    /// <param name="itemCount">兑换物的数量</param>
    public void CheckExchangeResult(string itemType, string itemCount)
    {

        // A positive count grants type "j" (character) or "z" (revival scrolls), and any other
        // type shows nothing. "0" reports an invalid code and "-1" a failure. Other values, such
        // as "-2" or "00", produce no message.
        if (int.Parse(itemCount) > 0)
        {

            if (itemType == "j")
            {

                // A saved value of 1 under this key means the character is already unlocked, so
                // the grant is refused.
                if (PlayerPrefs.GetInt("com.alvara.manuganu2.item2") == 1)
                {
                    if (UILocalization.instance.currentLanguage == "zh_cn")
                    {
                        tipsLable.text = "您的人物已经解锁，不能再次兑换";
                    }
                    else
                    {
                        tipsLable.text = "Your character has been unlocked, so you cannot claim again."; 
                    }
                    
                    tipsLable.color = new Color(255, 0, 0);
                    StartCoroutine(RestoreTips());
                    return;

                }

                UnityHelper.NewRole();


                if (UILocalization.instance.currentLanguage == "zh_cn")
                {
                    tipsLable.text = "您已成功兑换新角色，快去奔跑吧！";
                }
                else
                {
                    tipsLable.text = "You have claimed the new character successfully!";
                }


                tipsLable.color = new Color(255, 255, 0);
                StartCoroutine(RestoreTips());

                Debug.Log("调用激活人物方法");

            }
            else if (itemType == "z")
            {
                // The count string is parsed again and passed as the number of revivals to add.
                UnityHelper.Instance.AddFreeRelife(int.Parse(itemCount));
                if (UILocalization.instance.currentLanguage == "zh_cn")
                {
                    tipsLable.text = "您已成功兑换复活卷轴" + itemCount + "张，角色死亡时使用可以复活";
                }
                else
                {
                    tipsLable.text = "You have exchanged " + itemCount + " Revival Scrolls successfully, which can \n be used  to revive the character.";
                }
                
                tipsLable.color = new Color(255, 255, 0);
                StartCoroutine(RestoreTips());

                Debug.Log("调用复活卷轴方法");
            }

        }

        else if (itemCount == "0")
        {
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "您的兑换码是无效的";
            }
            else
            {
                tipsLable.text = "Your giftcode is invalid.";
            }
            
            tipsLable.color = new Color(255, 0, 0); ;
            StartCoroutine(RestoreTips());

        }
        else if (itemCount == "-1")
        {
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "兑换的道具失败，请稍后重试";
            }
            else
            {
                tipsLable.text = "Change the props failed, please try again later"; 
            }
            
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(RestoreTips());
        }

    }

    /// <summary>
    /// Fades out and deactivates only when the fade completes; the input is cleared at once.
    /// </summary>
    public void ButtonClose()
    {
        group.DOFade(0, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            exchangeWindow.SetActive(false);
        });
        inputText.text = string.Empty;     
    }

   /// <summary>
   /// Calls are never cancelled, so with overlapping messages the earliest coroutine to finish
   /// resets the label and colour.
   /// </summary>
   IEnumerator RestoreTips()
    {
        yield return new WaitForSeconds(3);
        if (UILocalization.instance.currentLanguage == "zh_cn")
        {
            tipsLable.text = "请在上方白框中输入兑换码\n然后点击领取按钮取回";
        }
        else
        {
            tipsLable.text = "Please enter Giftcode above, and then tap Claim button to claim.";
        }
        

        tipsLable.color = new Color(255, 255, 255);
    }
}
