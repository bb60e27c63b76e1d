using UnityEngine;

public class PlayerResetPosition : MonoBehaviour
{
	private PlayerMotor _playerMotor;
	private Vector3 _firstSpawnPosition;
	private Vector3 _checkPointPosition;
	private bool _reachCheckPoint = false;
	private Transform _transform;
	private int _savedRotDirection;
	

	#region  UNITY_FUNCTIONS
	// ====================
	// Unity's Awake function
	void Awake()
	{
		_transform = transform;
		
		_playerMotor = GetComponent<PlayerMotor>();
		
		_firstSpawnPosition = GameObject.Find("CharacterSpawnPoint").transform.position;
		_checkPointPosition = _firstSpawnPosition;
	}

	// Unity's onEnable function
	void OnEnable()
	{
		GameManager.OnResetCharacter += ResetCharacter;
		CheckPointTrigger.CheckPointPosition += CheckPointPosition;
	}

	// Unity's onDisable function
	void OnDisable()
	{
		GameManager.OnResetCharacter -= ResetCharacter;
		CheckPointTrigger.CheckPointPosition -= CheckPointPosition;
	}
	#endregion

	
	#region  CUSTOM_FUNCTIONS
	// ====================
	// <summary>
	// OnEvent To GameManager, which reset player position and environment status when player die.
	// </summary>
	private void ResetCharacter()
	{
		int _firstRotDirection = 1;
		if(_reachCheckPoint == false)
		{
			_checkPointPosition = _firstSpawnPosition;
			_savedRotDirection = _firstRotDirection;
		}
		_transform.position = _checkPointPosition;
		_playerMotor.rotDirection = _savedRotDirection;
	}

	// <summary>
	// OnEvent To CheckPointTrigger, which saved player position when player touch it.
	// </summary>
	private void CheckPointPosition(Vector3 checkPointPosition, int rotDirection)
	{
		if(_reachCheckPoint == false)
		{
			_reachCheckPoint = true;
		}

		_checkPointPosition = checkPointPosition;
		_savedRotDirection = rotDirection;
	}
	#endregion
}
