/*
 * Sets the wall-jump speeds PlayerMotor uses once the Player touches this trigger. With
 * useDefaults, Awake replaces the inspector speeds by direction: Up gives 8 vertical and 20
 * horizontal, and Down gives -1 and 20.
 */
using UnityEngine;

public class WallJumpSpeedChanger : MonoBehaviour
{
	public enum Direction
	{
		Up,
		Down
	}
	
	public Direction   direction;
	
	public float 	   wallJumpVSpeed;
	public float       wallJumpHSpeed;
	
	private PlayerMotor _playerMotor;

	public bool useDefaults = true;

	public float wallJumpVSpeedUpDefault = 8;
	public float wallJumpHSpeedUpDefault = 20;

	public float wallJumpVSpeedDownDefault = -1;
	public float wallJumpHSpeedDownDefault = 20;

	void Awake()
	{
		if(useDefaults)
		{
			switch(direction)
			{
			case Direction.Up:
				wallJumpVSpeed = wallJumpVSpeedUpDefault;
				wallJumpHSpeed = wallJumpHSpeedUpDefault;
				break;
			case Direction.Down:
				wallJumpVSpeed = wallJumpVSpeedDownDefault;
				wallJumpHSpeed = wallJumpHSpeedDownDefault;
				break;
			}
		}
	}
	
	void Start()
	{
		var player = GameObject.FindGameObjectWithTag("Player");
		
		if (player)
		{
			_playerMotor = player.GetComponent<PlayerMotor>();
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			// Nothing here restores the motor's previous values when the player leaves the
			// trigger.
			_playerMotor.wallJumpVSpeed = wallJumpVSpeed;
			_playerMotor.wallJumpHSpeed = wallJumpHSpeed;
			
		}
	}
}
