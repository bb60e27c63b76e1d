using System;

using UnityEngine;

/// <summary>
/// When player enters this trigger area, the TopplePlatform class starts its animation.
/// </summary>

public class TopplePlatformTrigger : MonoBehaviour
{
    #region Fields
    
    private bool _hasTouched;

    #endregion

    #region Events
    
    /// <summary>
    /// Wait for subscribtion to start animate the TopplePlatform by calling this event.
    /// </summary>
    public event Action OnBeginTopple;

    #endregion
 
    #region Methods

    void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }

    /// <summary>
    /// When the player enters this trigger area, this method will be called.
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") && !_hasTouched)
        {
            _hasTouched = true;
 
            if (OnBeginTopple != null)
            {
                OnBeginTopple();
            }     
        }    
    }

    void Reset()
    {
        _hasTouched = false;
    }

    #endregion
}
