/*
 * Turns touches on the jump button into PlayerInput jump flags, and dims and disables the pause
 * button while the button is held. A press before the level starts only calls LevelStarted.
 * m_JSwitchUp is shared with the stop button so that only one of the two runs at a time, and
 * Update steps the flags from pressed to held to released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIJumpButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	bool jump, jDown;
	public GameObject _Pause;

	public static bool m_JSwitchUp = false;

	// Use this for initialization
	void Start () 
	{
		m_JSwitchUp = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_JSwitchUp)
		{
			// The first Update after a press only clears jump, so jumpButtonDown stays true until
			// the next Update.
			if(jump)
			{
				jump = false;
			}
			else if(jDown)
			{
				PlayerInput.jumpButtonDown = false;
				PlayerInput.jumpButtonHold = true;
			}
			else
			{
				// On release both flags clear, the pause button is restored and the cycle ends.
				PlayerInput.jumpButtonDown = false;
				PlayerInput.jumpButtonHold = false;
				_Pause.GetComponent<Image>().color  = new Color32(255,255,255,255);
				_Pause.GetComponent<Button>().enabled = true;
				m_JSwitchUp = false;
			}
		}
	}
	
	public void OnPointerDown(PointerEventData eventData)
		
	{
		if(UIStopButton.m_SwitchUp)
		{
			return;
		}

		jump = true;
		jDown = true;
		m_JSwitchUp = true;
		if(GameManager.Instance.levelHasStarted)
		{
			PlayerInput.jumpButtonDown = true;
			PlayerInput.jumpButtonHold = true;
			
			_Pause.GetComponent<Image>().color = new Color32(255,255,255,150);
			
			_Pause.GetComponent<Button>().enabled = false;
		}
		else
		{
			GameManager.Instance.LevelStarted();
		}
	}
	
	public void OnPointerUp(PointerEventData eventData)
		
	{
		jDown = false;
	}
	
}
