/*
 * Updates the blue-stone counter text and drives its move, shake and back animations through
 * static events. Every collection raises BlueCoinShake, the first of a burst also raises
 * BlueCoinMove, and a one-second coroutine per collection lowers numAdd so BlueCoinBack fires only
 * once the burst has gone quiet. A character reset rewrites the text from GameManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class BlueCoinCounter : MonoBehaviour
{
	public  static	event 			Action BlueCoinMove;
	public  static event 			Action BlueCoinBack;
	public  static event 			Action BlueCoinShake;
	
	private Text 					_text;
	
	/// <summary>
	/// Number of collections still inside their one-second window; nonzero means the counter is
	/// out.
	/// </summary>
	private int 					numAdd;
	
	void OnEnable()
	{
		BlueStoneCollect.OnCollectedBlueStone += CollectBlueStone;
		GameManager.OnResetCharacter += ShowCount;
	}
	
	void OnDisable()
	{
		BlueStoneCollect.OnCollectedBlueStone -= CollectBlueStone;
		GameManager.OnResetCharacter -= ShowCount;
	}
	
	void ShowCount()
	{
		_text.text = GameManager.Instance.blueStoneCount.ToString();
	}
	
	void Start()
	{
		_text = GetComponent <Text>();
		_text.text = "0";
	}
	
	void  CollectBlueStone(bool triple)
	{
			
			numAdd++;
			_text.text = GameManager.Instance.blueStoneCount.ToString();
			if(numAdd == 1)
			{
				if(BlueCoinMove != null)
				{
					BlueCoinMove();
				}
			}
			if(BlueCoinShake != null)
			{
				BlueCoinShake();
			}
			StartCoroutine( NumSubtract() );
		
	}
	
	/// <summary>
	/// Collections at 0 s and 0.5 s raise Move once at 0 s; numAdd then falls 2 → 1 → 0 at 1 s and
	/// 1.5 s, so Back fires once, at 1.5 s.
	/// </summary>
	IEnumerator NumSubtract()
	{
		yield return new WaitForSeconds(1f);
		numAdd--;
		if(numAdd == 0)
		{
			if(BlueCoinBack != null)
			{
				BlueCoinBack();
			}
		}
	}
}
