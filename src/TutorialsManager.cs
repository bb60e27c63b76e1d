/*
 * Shows a tutorial overlay for a limited number of level loads, counted in PlayerPrefs under
 * TutorialViewCount. A count of zero or less destroys the overlay in Awake. Otherwise it moves
 * itself under the Canvas object, then fades out and destroys itself after four seconds, or as
 * soon as the run starts. While it exists, three UI events fade and slide it in or out, and each
 * level load lowers the saved count.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TutorialsManager : MonoBehaviour
{
	private int _tutorialViewCount = 0;

	private CanvasGroup group;

	
	void Awake()
	{
		// A missing key reads as 0, so the overlay appears only once the count has been set to a
		// positive value.
		_tutorialViewCount = PlayerPrefs.GetInt("TutorialViewCount");
		if(_tutorialViewCount <= 0)
		{
			DestoryObject();
		}
	}
	
	void Start()
	{
		GameObject fatherObj = GameObject.Find("Canvas");
		group = GetComponent<CanvasGroup>();
		
		if(fatherObj != null)
		{
			transform.SetParent(fatherObj.transform);
			transform.localScale = Vector3.one;
		}
		else
		{
			Logger.LogError("No Father");
		}

		// Started by name so StartToDestory can stop it with the matching string.
		StartCoroutine("DestorySelf");
	}

	IEnumerator DestorySelf()
	{
		yield return new WaitForSeconds(4f);
		RunToStartDestory();
	}

	void RunToStartDestory(){
		group.DOFade(0.0f,0.3f)
			.SetAutoKill(true)
				.OnComplete(DestoryObject);
	}

	void DestoryObject()
	{
		Destroy(gameObject);
	}

	void StartToDestory()
	{
		RunToStartDestory();
		// Stopping the timer keeps the four-second path from starting a second fade after this
		// one.
		StopCoroutine("DestorySelf");
	}
	
	void OnEnable()
	{
		GameManager.OnStartToRun += StartToDestory;
		UIInGameInstantiate.TutorialsOnOff += Display;
		EndPanel.TutorialsDisplay += Display;
		GamePanel.TutorialsGamePanel += Display;
		GameManager.OnLoadLevel += LoadLevel;
	}
	
	void OnDisable()
	{
		GameManager.OnStartToRun -= StartToDestory;
		UIInGameInstantiate.TutorialsOnOff -= Display;
		EndPanel.TutorialsDisplay -= Display;
		GamePanel.TutorialsGamePanel -= Display;
		GameManager.OnLoadLevel -= LoadLevel;
	}

	void Display(bool isDisplay)
	{
		if(isDisplay == false)
		{
			group.DOFade(0.0f, 0.3f)
				.SetEase(Ease.InQuart)
					.SetAutoKill(true);
			// Hiding slides the overlay 1000 units down as well as fading it; showing returns it
			// to local y 0.
			transform.DOLocalMoveY(-1000f, 0.5f)
				.SetEase(Ease.InQuad)
					.SetAutoKill(true);
		}
		else
		{
			group.DOFade(1f, 0.3f)
				.SetEase(Ease.InQuad)
					.SetAutoKill(true);
			transform.DOLocalMoveY(Vector3.zero.y, 0.5f)
				.SetEase(Ease.OutQuart)
					.SetAutoKill(true);
		}
	}

	void LoadLevel()
	{
		// With a saved count of 2 the overlay shows on this load and the count becomes 1; it shows
		// once more, the count reaches 0, and the next Awake destroys it.
		if(_tutorialViewCount >= 0)
		{
			_tutorialViewCount--;
			PlayerPrefs.SetInt("TutorialViewCount",_tutorialViewCount);	
		}
	}
}
