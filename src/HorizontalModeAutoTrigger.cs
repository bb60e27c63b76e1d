using System;
using UnityEngine;

/// <summary>
/// When player enters this trigger area, the player becomes HorizontalMode(by default), de we should add the other condition to initialize the vertical mode.
/// The difference between the HorizontalModeAutoTrigger & JumpUpperPlatformTrigger is that one always triggers when players enter the trigger collider, 
/// but when you enter JumpUpperPlatformTrigger, you can just press X when you stand on the platform to jump to the upper level. 
/// One of them is a passive trigger, the other is a active one.
/// </summary>

public class HorizontalModeAutoTrigger : MonoBehaviour 
{
    #region Fields

    public bool reverseDirection;

    #endregion

    #region Events

    /// <summary>
    /// Let PlayerState class subscribe this event to change the mode of HorizontalMode to VerticalMode.
    /// </summary>
    public static event Action<bool> OnHorizontalMode;

    #endregion

    #region Methods

    /// <summary>
    /// Test if the trigger collides with the player then trigger the event.
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (OnHorizontalMode != null)
            {
                OnHorizontalMode(reverseDirection);
            }
        }
    }

    #endregion
}
