using UnityEngine;

/// <summary>
/// On the main camera's parent: keeps the camera zDistance in front of the player (at the player's z
/// minus zDistance), x with the player, y smoothly to the player's last ground height (or to the
/// player when more than yMargin away), and holds still while the player is dead.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public float zDistance = 20f;

	private float _yOffset = 2f;
	private float _yMargin = 4f;
	private float _smoothTime = 0.3f;
	private Transform _transform;
	private Transform _player;
	private PlayerState _playerState;
	private DetectCollider _detectCollider;
	private float _lastY;
	private Vector3 _velocity;

	private void Start()
	{
		_transform = transform;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		_player = player.transform;
		_playerState = player.GetComponent<PlayerState>();
		_detectCollider = player.GetComponent<DetectCollider>();
		_lastY = _player.position.y;
		_transform.position = new Vector3(_player.position.x, _lastY + _yOffset, _player.position.z - zDistance);
	}

	private void LateUpdate()
	{
		if (_playerState.isDead)
		{
			return;
		}

		Vector3 p = _player.position;
		if (_detectCollider.IsGroundedForCameraLastYPosition() || Mathf.Abs(p.y - _lastY) > _yMargin)
		{
			_lastY = p.y;
		}

		Vector3 target = new Vector3(p.x, _lastY + _yOffset, p.z - zDistance);
		Vector3 pos = Vector3.SmoothDamp(_transform.position, target, ref _velocity, _smoothTime);
		_transform.position = new Vector3(target.x, pos.y, target.z);
	}
}
