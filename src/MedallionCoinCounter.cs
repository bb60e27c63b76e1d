/*
 * Updates the medallion counter text and raises RedCoinMove and RedCoinShake on every collection,
 * then RedCoinBack two seconds later from a coroutine. There is no burst count, so each collection
 * schedules its own Back: collections at 0 s and 1 s give Back at 2 s and 3 s.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MedallionCoinCounter : MonoBehaviour
{
	public  static	event 			Action RedCoinMove;
	public  static event 			Action RedCoinBack;
	public  static event 			Action RedCoinShake;
	
	private Text 					_text;
	private Transform 				_root;
	
	
	void OnEnable()
	{
		MedallionCollect.OnCollectedMedallion += CollectMedallion;
		GameManager.OnResetCharacter += ShowCount;
	}
	
	void OnDisable()
	{
		MedallionCollect.OnCollectedMedallion -= CollectMedallion;
		GameManager.OnResetCharacter -= ShowCount;
	}
	
	void ShowCount()
	{
		_text.text = GameManager.Instance.medallionCount.ToString();
	}
	
	void Start()
	{
		_text = GetComponent <Text>();
		_text.text = "0";
		_root = transform.parent;
		// Moves the counter's parent 2.2 units down in local space, once, at Start.
		_root.localPosition -= Vector3.up * 2.2f;
	}
	
	void  CollectMedallion()
	{
		_text.text = GameManager.Instance.medallionCount.ToString();
		if (RedCoinMove != null)
		{
			RedCoinMove();
		}
		if(RedCoinShake != null)
		{
			RedCoinShake();
		}
		StartCoroutine( NumSubtract() );
	}
	
	IEnumerator NumSubtract()
	{
		yield return new WaitForSeconds(2f);
		if(RedCoinBack != null)
		{
			RedCoinBack();
		}
	}
}
