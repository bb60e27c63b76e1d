using UnityEngine;
using System;

/// <summary>
/// When player enters this level's collider, this level ends and a new one begins.
/// </summary>

public class EndOfLevelTrigger : MonoBehaviour
{
    #region Fields

    private bool _hasTouched; // Avoid triggering multiple times.

    #endregion

    #region Events

    /// <summary>
    /// Two HUD classes subscribe this end, to show or hide the total death count on the screen.
    /// Two GameManager classes subscribe this end, to unlock SaveAndLoad or start a Chloe Flying section or check episode end.
    /// </summary>
    public static event Action OnEndOfLevel;

    #endregion

    #region Methods

    /// <summary>
    /// Since this method is a Unit method, the game will come here when the player passes through this trigger collider.
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") && !_hasTouched) // Test if the player enters this trigger.
        {
            UnityHelper.Switch = false; // Switch off something for showing Unity_EventLevelEnd() event.

            _hasTouched = true;

            if (OnEndOfLevel != null)
            {
                // Trigger the event to
                // 1. Unlock SaveAndLoad class and do some initialization(passing needed parameters etc.).
                // 2. Unlock HUD classes and do some initialization(passing needed parameters etc.).
                // 3. Unlock GameManager classes and do some initialization(passing needed parameters etc.).
                OnEndOfLevel();
            }
        }
    }

    #endregion
}
