/*
 * Stop-button counterpart of the jump button: a press sets the PlayerInput stop flags and dims the
 * pause button, Update turns a held press into stopButtonHold and a release into
 * stopButtonRelease, and m_SwitchUp blocks the jump button in the meantime. The button hides
 * itself on levels whose levelId is below 4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIStopButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	bool jump, jDown;
	
	public GameObject _Pause;
	
	public static bool m_SwitchUp = false;
	
	// Use this for initialization
	void Start () 
	{
		m_SwitchUp = false;
		if(GameManager.Instance.levelId < 4)
		{
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_SwitchUp)
		{
			if(jump)
			{
				jump = false;
			}
			else if(jDown)
			{
				PlayerInput.stopButtonDown = false;
				PlayerInput.stopButtonHold = true;
				PlayerInput.stopButtonRelease = false;
			}
			else
			{
				PlayerInput.stopButtonDown = false;
				PlayerInput.stopButtonHold = false;
				// stopButtonRelease stays true after the cycle ends, until the next press clears
				// it.
				PlayerInput.stopButtonRelease = true;
				_Pause.GetComponent<Image>().color  = new Color32(255,255,255,255);
				_Pause.GetComponent<Button>().enabled = true;
				m_SwitchUp = false;
			}
		}
	}
	
	public void OnPointerDown(PointerEventData eventData)
		
	{
		// Ignored while the jump button's cycle is running.
		if(UIJumpButton.m_JSwitchUp)
		{
			return;
		}
		
		m_SwitchUp = true;
		jump = true;
		jDown = true;
		
		PlayerInput.stopButtonDown = true;
		PlayerInput.stopButtonHold = true;
		PlayerInput.stopButtonRelease = false;
		_Pause.GetComponent<Image>().color  = new Color32(255,255,255,150);
		_Pause.GetComponent<Button>().enabled = false;
	}
	
	public void OnPointerUp(PointerEventData eventData)
		
	{
		jDown = false;
	}

}
