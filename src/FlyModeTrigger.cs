using UnityEngine;
using System;

/// <summary>
/// This trigger enables the player to fly, while collider is attached to the top where Chloe should start flying.
/// It notifies NotifyState class. Check it for more details.
/// </summary>

public class FlyModeTrigger : MonoBehaviour 
{
    #region Fields

    public bool canFly;

    #endregion

    #region Events

    /// <summary>
    /// Let the PlayerMotor class that subscribes this event handler.
    /// </summary>
    public static event Action<bool> OnFlyMode;

    #endregion

    #region Methods

    /// <summary>
    /// When player enters stairway, this call is triggered. 
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col) 
    {
        if (col.CompareTag("Player"))
        { 
            // For normal level progression
            if (OnFlyMode != null)
            {
                OnFlyMode(canFly);
            }
        }         
    }

    #endregion
}
