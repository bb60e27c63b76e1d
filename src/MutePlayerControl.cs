using System;
using UnityEngine;

/// <summary>
/// On enter this trigger, PlayerMotor will stop all the control until you step outside of this collider.
/// </summary>

public class MutePlayerControl : MonoBehaviour 
{
    #region Events

    /// <summary>
    /// Let PlayerMotor class subscribe this event.
    /// </summary>
    public static event Action OnDisableControl;

    #endregion

    #region Methods

    /// <summary>
    /// When Chloe enters the trigger, it triggers the VoidMovementControl class.
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col) 
    {
        if (col.CompareTag("Player") && OnDisableControl != null)
        {
            OnDisableControl();
        }
    }

    #endregion
}
