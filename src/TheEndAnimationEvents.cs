/*
 * Holds end-sequence methods that fade the text in over half a second and raise the static
 * OnEndOfGame and OnDestroyFX events for listeners to act on.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class TheEndAnimationEvents : MonoBehaviour {

    /*******************************
        Editor Variables
    ************************/
    //---------------------------------------------------//
    public Text textContent;
    //--------------------------------------------------//
    #region Events.
    public static event System.Action OnEndOfGame;

    public static event System.Action OnDestroyFX;

    #endregion

    void BringInBack()
    {
        textContent.DOFade(1,.5f);
    }

    void LoadMainMenu()
    {
        // A static event, so any listener can handle it without a reference to this component.
        if( OnEndOfGame != null ) OnEndOfGame();    
    }

    void DestroyFX()
    {
        // TheEndSceneCageDestroy plays its particles when this is raised.
        if( OnDestroyFX != null ) OnDestroyFX();
    }
}
