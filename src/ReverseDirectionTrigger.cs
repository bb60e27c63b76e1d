/*
 * Raises OnReverseDirection when the Player enters and PlayerMotor.rotDirection differs from
 * newDirection. It never changes the direction itself, and entering while already at newDirection
 * does nothing.
 */
using UnityEngine;
using System;

public class ReverseDirectionTrigger : MonoBehaviour 
{
	public static event Action OnReverseDirection;

	private PlayerMotor _playerMotor;
	
	public int newDirection = 1;
	
	void Start ()
	{
		_playerMotor = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>();
	}

	void OnTriggerEnter(Collider col) 
	{
		if(col.CompareTag("Player") && _playerMotor.rotDirection != newDirection)
		{
			if(OnReverseDirection != null) 
			{
				OnReverseDirection();
			}
		}
	}
}
