/*
 * Plays a 3D sound effect while the player is in range of a CheckDistance trigger, and stops it
 * when the player leaves or the character is reset. OnEnable finds the checker before subscribing,
 * so that lookup must succeed. OnDisable unsubscribes from the same instance.
 */
using UnityEngine;

public class BasicCheckDistanceBasedSfx : MonoBehaviour
{
    #region Constants

    #endregion

    #region Public fields

    public AudioClip sfx;
    public float volume = 1.0f;

    #endregion

    #region Events

    #endregion

    #region Private fields

    private AudioSource _source;
	private CheckDistance _checkDistance;

    #endregion

    #region Behavior

    private void OnEnable()
    {
		CheckComponent();
		_checkDistance.OnPlayerTrigger += PlayerEnter;
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable()
	{	
		_checkDistance.OnPlayerTrigger -= PlayerEnter;
		GameManager.OnResetCharacter -= Reset;
	}

	/// <summary>
	/// A true flag starts a new 3D playback at this transform with a fixed volume of 1.0 and keeps
	/// the returned source, so that a later false flag can stop it.
	/// </summary>
	private void PlayerEnter(bool enable)
	{
		if (enable)
		{
			_source = AudioManager.Instance.PlaySFX3d(sfx, transform, 1.0f, false);
		}
		else
		{
			AudioManager.Instance.StopSFX(_source);
		}
	}

	/// <summary>
	/// The null check covers a reset that arrives before the player ever entered range.
	/// </summary>
	private void Reset()
	{
		if (_source != null)
			AudioManager.Instance.StopSFX(_source);
	}

	/// <summary>
	/// Prefers a sibling named "_CheckDistance" under the parent. If there is none, it falls back
	/// to the first CheckDistance on this object or its children. It needs a parent transform.
	/// </summary>
	private void CheckComponent()
	{
		Transform checkDistanceChild = transform.parent.FindChild("_CheckDistance");

		if (checkDistanceChild != null)
			_checkDistance = checkDistanceChild.GetComponent<CheckDistance>();

		else _checkDistance = gameObject.GetComponentInChildren<CheckDistance>();
	}

    #endregion
}
