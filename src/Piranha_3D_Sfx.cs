/*
 * Plays a 3D clip while the player is inside a sibling "_CheckDistance" trigger, and stops it when
 * the player leaves or the character is reset. Awake finds the checker, so OnEnable and OnDisable
 * subscribe and unsubscribe the same instance. The object needs a parent with that child.
 */
using UnityEngine;

public class Piranha_3D_Sfx : MonoBehaviour
{
    #region Constants

    #endregion

    #region Public fields

    public AudioClip _clip;

    #endregion

    #region Events

    #endregion

    #region Private fields

    private CheckDistance _checkDistance;
    private AudioSource _source;

    #endregion

    #region Behavior

    private void Awake()
    {
        _checkDistance = transform.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>();
    }

    private void OnEnable()
    {
        _checkDistance.OnPlayerTrigger += PlaySFX;
        GameManager.OnResetCharacter += Reset;
    }

    private void OnDisable()
    {
        _checkDistance.OnPlayerTrigger -= PlaySFX;
        GameManager.OnResetCharacter -= Reset;
    }

    private void PlaySFX(bool canPlay)
    {
        if (canPlay)
        {
            _source = AudioManager.Instance.PlaySFX3d(_clip, transform, 1f, false);
            // Volume stays full out to 80 units and fades between 80 and 180, following the
            // source's rolloff.
            _source.minDistance = 80;
            _source.maxDistance = 180;
        }
        else if (_source != null)
        {
            AudioManager.Instance.StopSFX(_source);
        }
    }

    /// <summary>
    /// The null check covers a reset before any playback has started.
    /// </summary>
    private void Reset()
    {
        if (_source != null)
            AudioManager.Instance.StopSFX(_source);
    }

    #endregion
}
