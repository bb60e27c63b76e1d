/*
 * Shows the intro story as four localized captions that fade in and out by tweening a
 * CanvasGroup's alpha with DOTween. Start caches the text's CanvasGroup and adds one if it is
 * missing. Each Send method fades the group in, sets the caption from UILocalization, and
 * schedules a fade-out after that caption's delay. LoadFirstLevel asks IntroManager to load the
 * first level and then raises OnEndOfStory.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;


public class IntroAnimationEvents : MonoBehaviour {

    /**************************
        Editor Variables.
    **************************************/
    //--------------------------------------------------------//
    public Text txtInfo;
    //--------------------------------------------------------//

    /*************************
        Cache Variables.
    **********************************/
    private CanvasGroup group;
    
    //--------------------------------------------------------//
    #region Events.
    public static event System.Action OnGetFirstText;

    public static event System.Action OnGetSecondText;

    public static event System.Action OnGetThirdText;

    public static event System.Action OnGetFourthText;

    public static event System.Action OnEndOfStory;

    #endregion

    void Start()
    {
        txtInfo = txtInfo.GetComponent<Text>();
        group = txtInfo.GetComponent<CanvasGroup>();
        // TextOn and FadeDaly fade this group, so one is added at runtime if the text lacks it.
        if(group == null) {
            group = txtInfo.gameObject.AddComponent<CanvasGroup>();
        }
    }

    void SendFirstEvent()
    {
        StartCoroutine(FirstDaly());
    }

    IEnumerator FirstDaly()
    {

        // The first caption waits one second before its text appears and fades in.
        yield return new WaitForSeconds(1f);
 
        txtInfo.text = UILocalization.instance.Get("Story/story1");

        TextOn();
        // The 3-second delay starts along with the 0.5 s fade-in, so the caption is fully visible
        // for about 2.5 s before it fades out.
        StartCoroutine( FadeDaly(3f) );

    }

    void SendSecondtEvent()
    {

        TextOn();
        StartCoroutine( FadeDaly(3.9f) );
        // The text is set in the same frame as the tweens start, so the new caption is the one
        // that fades in.
        txtInfo.text = UILocalization.instance.Get("Story/story2");
    }

    void SendThirdtEvent()
    {

        TextOn();
        StartCoroutine( FadeDaly(3.9f) );
        txtInfo.text = UILocalization.instance.Get("Story/story3");
    }

    void SendFourthtEvent()
    {
        TextOn();
        // The last caption stays for 5 seconds before its fade-out.
        StartCoroutine( FadeDaly(5f) );
        txtInfo.text = UILocalization.instance.Get("Story/story4");
    }

    IEnumerator FadeDaly(float daly)
    {
        yield return new WaitForSeconds(daly);
        // After the wait, fades the group to alpha 0 over half a second with OutCubic easing.
        group.DOFade(0, .5f).SetEase(Ease.OutCubic);
    }

    private void TextOn()
    {
        // Fades the group to full alpha over half a second with OutCubic easing.
        group.DOFade(1, .5f).SetEase(Ease.OutCubic);
    }

    void LoadFirstLevel()
    {
        IntroManager.instances.LoadFirstLevel();
        // The level load is requested before OnEndOfStory is raised, so listeners run after
        // IntroManager has been called.
        if (OnEndOfStory != null) OnEndOfStory();
    }
}
