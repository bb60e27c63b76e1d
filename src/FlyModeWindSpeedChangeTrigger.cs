using UnityEngine;
using System;

/// <summary>
/// This trigger changes the wind speed when player enters, or ends.
/// Collider or an Empty GameObject could be attached, but be sure the collider surrounding the player.
/// When the collider's "Is Trigger" is true, the collider acts like air.
/// </summary>

public class FlyModeWindSpeedChangeTrigger : MonoBehaviour
{
    #region Fields

    public float windSpeed;

    #endregion

    #region Events

    /// <summary>
    /// OnFlyMode - When the player enters the trigger area, the PlayerMotor class kicks in, thus letting the PlayerMotor class subscribe this event.
    /// </summary>
    public static event Action<bool, float> OnChangeWindSpeed;

    #endregion

    #region Methods

    /// <summary>
    /// When the player enters this area, the wind speed changes.
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // For normal level progression
            if (OnChangeWindSpeed != null)
            {
                OnChangeWindSpeed(true, windSpeed);
            }
        }    
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // For normal level progression
            if (OnChangeWindSpeed != null)
            {
                OnChangeWindSpeed(false, 0);
            }
        }    
    }

    #endregion
}
