/*
 * Runs an image overlay tied to buying a character. A button opens the buy dialog. A success event
 * closes the dialog, calls PlayMusic(2) on the player's PlayerAnims, notifies UnityHelper and
 * hides the overlay after one second. If a stored preference already equals 1 when the overlay is
 * enabled, it hides itself the same way. The frame helpers swap the Image sprite from the frames
 * array.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class OpenSuo : MonoBehaviour
{
	public Sprite[] frames;
	private int index = 0;
	private float dTime = 0;
	private Image backgroundImage;
	public GameObject buyDialog;
	private PlayerAnims _playani;
	private bool PlayAnim=false;
	public float framesPerSecond = 10.0f;

	void OnEnable()
	{
		UnityHelper.OnBuyCharacterSuccess+=OnBuyCharacterSuccess;
		if (PlayerPrefs.GetInt ("com.alvara.manuganu2.item2") == 1) {
			StartCoroutine ("displayNone");
		}
	
	}
	void OnDisable()
	{
		UnityHelper.OnBuyCharacterSuccess-=OnBuyCharacterSuccess;
	}

	/// <summary>
	/// Finds the object named "PLAYER". The success handler depends on this having run.
	/// </summary>
	void Start () {
		backgroundImage = transform.GetComponent<Image>();
		_playani=GameObject.Find ("PLAYER").GetComponent<PlayerAnims> ();
	}
	
	void Update () {
	}
	
   public void btnClick()
	{
		buyDialog.SetActive (true);
	}
	
	private void OnBuyCharacterSuccess()
	{
		if(buyDialog!=null&&buyDialog.activeSelf)
		{
			buyDialog.SetActive(false);
		}
		Debug.LogError ("--------Success----------");
		PlayAnim = true;
    	StartCoroutine ("displayNone");
		_playani.PlayMusic (2);
		UnityHelper.NewRole();
	}

	/// <summary>
	/// Resets the sprite and counters before deactivating, so the overlay starts from frame 0 when
	/// it is shown again. When OnEnable starts this coroutine, the one second wait lets Start
	/// assign backgroundImage first.
	/// </summary>
	IEnumerator displayNone()
	{
		yield return new WaitForSeconds (1f);
		PlayAnim = false;
		backgroundImage.sprite = frames[0];
		index = 0;
		dTime = 0;
		this.gameObject.SetActive (false);
	}
	
	private void AnimaAlways()
	{
		// At 10 fps with 4 frames, Time.time 1.25 gives 12 % 4, which is frame 0. The sprite is
		// reassigned only when the index changes.
		int i = (int) (Time.time * framesPerSecond) % frames.Length;
		if (index != i)
		{
			index = i;        
			backgroundImage.sprite = frames[index];
		}
	}
	
	private void AnimaOne()
	{
		dTime += Time.deltaTime;
		// Leftover time carries over. A 0.25 s frame at 10 fps advances one sprite and keeps 0.15
		// s. The index is not reset here, so this path plays through the frames once.
		if (dTime > 1.0f / framesPerSecond)
		{
			dTime = dTime - 1.0f / framesPerSecond;
			backgroundImage.sprite = frames[index++];
			if (index >= frames.Length)
			{
				PlayAnim = false;
			}
		}
	}
}
