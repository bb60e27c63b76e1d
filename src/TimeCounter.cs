/*
 * Shows the run's elapsed time from GameManager.Instance.passedTime, starting once OnStartToRun
 * fires. This object's own Text gets the seconds, and secondsText gets the minutes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{

	public Text secondsText;	
	private Text _spriteText;

	private float _elapsedTimeSeconds;
	private int _roundedSeconds;
	private int _txtSeconds, _txtMinutes;

	/// <summary>
	/// Static and never cleared in this class, so once set it carries over to any later instance.
	/// </summary>
	public static bool _canCountDown = false;

	void Awake()
	{
		secondsText = secondsText.GetComponent<Text>();
		secondsText.text = "00";

		_spriteText = GetComponent <Text>();
		_spriteText.text = "00";
	}

	void OnEnable()
	{
		GameManager.OnStartToRun += StartToRun;
	}

	void OnDisable()
	{
		GameManager.OnStartToRun -= StartToRun;
	}

	void Update()
	{
		if(_canCountDown){
			_elapsedTimeSeconds = GameManager.Instance.passedTime;
			// Rounds up, then subtracts one: passedTime 61.2 gives 61, shown as minutes 01 and
			// seconds 01.
			_roundedSeconds = Mathf.CeilToInt(_elapsedTimeSeconds)-1;
			_txtSeconds = _roundedSeconds % 60;
			_txtMinutes = _roundedSeconds / 60;
			
			_spriteText.text = String.Format("{0:00}",_txtSeconds);
			secondsText.text = String.Format("{0:00}",_txtMinutes);
		}
	}

	void StartToRun()
	{
		_canCountDown = true;
	}
}
