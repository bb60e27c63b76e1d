/*
 * Each time the player-dead event fires, plays the death clip as a non-positional SFX at volume 1
 * and pitch 1. It listens only while this component is enabled.
 */
using UnityEngine;

public class DeathSFX : MonoBehaviour
{
    #region Constants

    #endregion

    #region Public fields
    public AudioClip deathSFX;
    #endregion

    #region Events

    #endregion

	#region Private fields

	#endregion

    #region Behavior

    private void OnEnable()
    {
        DeathTrigger.OnPlayerIsDead += Death;
    }

    private void OnDisable()
    {
        DeathTrigger.OnPlayerIsDead -= Death;
    }

    private void Death()
    {
        AudioManager.Instance.PlaySFX(deathSFX, SoundType.SFX, 1f, 1f, true);
    }
    #endregion
}
