/*
 * Animates the blue and red coin counters from static BlueCoinCounter and MedallionCoinCounter
 * events, subscribed while enabled. Move and back events slide a coin along x to blueCoinPos[0] or
 * blueCoinPos[1]. Shake events play the coin's particles, punch its z rotation, then rotate it
 * back to zero.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class UIScoreMove : MonoBehaviour {

	/// <summary>
	/// 蓝色震动盘
	/// </summary>
	public Transform blueCoinTrans;
	/// <summary>
	/// 红色震动盘
	/// </summary>
	public Transform redCoinTrans;
	/// <summary>
	/// 时间轴
	/// </summary>
	public Transform[] blueCoinPos;
	
	public ParticleSystem blueParticle;
	public ParticleSystem redParticle;
	// Use this for initialization
	void Start () {
	
	}

	void BlueMove() {
		CoinMove(blueCoinTrans,0,0.5f);
	}
		
	void BlueCoinMoveBack() {
		CoinMove(blueCoinTrans,1,0.5f);
	}

	public void BlueConiShake() {
		blueParticle.Play();
		// Punches 4.3 degrees on z over 0.5s with vibrato 10 and elasticity 0.5; RotateToZero then
		// settles the angle at zero.
		blueCoinTrans.DOPunchRotation (new Vector3(0,0,4.3f),.5F, 10,.5f).SetAutoKill(true)
			.OnComplete(()=>RotateToZero(blueCoinTrans));
	}
	
	void RotateToZero(Transform trans) {
		trans.DORotate(Vector3.zero,0.5f);
	}
	//========================
	void RedMove() {
		CoinMove(redCoinTrans,0,0.5f);
	}
	
	void RedCoinMoveBack() {
		CoinMove(redCoinTrans,1,0.5f);
	}
	
	public void RedConiShake() {
		// Red particles start 0.3s after the shake begins, while the blue ones play at once.
		StartCoroutine (ParticlePlay ());
		redCoinTrans.DOPunchRotation (new Vector3(0,0,5),.5F, 10,.3f).SetAutoKill(true)
			.OnComplete(()=>RotateToZero(redCoinTrans));
	}
	IEnumerator ParticlePlay () {
		yield return new WaitForSeconds (.3f);
		redParticle.Play();
	}

	public void CoinMove(Transform coinTrans,int index,float duration) {
		// Both coins use blueCoinPos as targets; only x moves, y and z stay.
		coinTrans.DOMoveX(blueCoinPos[index].position.x, duration).SetEase(Ease.OutQuad).SetAutoKill(true);
	}
	
	void OnEnable() {
		BlueCoinCounter.BlueCoinMove += BlueMove;
		BlueCoinCounter.BlueCoinBack += BlueCoinMoveBack;
		BlueCoinCounter.BlueCoinShake += BlueConiShake;
		
		MedallionCoinCounter.RedCoinMove += RedMove;
		MedallionCoinCounter.RedCoinBack += RedCoinMoveBack;
		MedallionCoinCounter.RedCoinShake += RedConiShake;
	}
	void OnDisable() {
		BlueCoinCounter.BlueCoinMove -= BlueMove;
		BlueCoinCounter.BlueCoinBack -= BlueCoinMoveBack;
		BlueCoinCounter.BlueCoinShake -= BlueConiShake;
		MedallionCoinCounter.RedCoinMove -= RedMove;
		MedallionCoinCounter.RedCoinBack -= RedCoinMoveBack;
		MedallionCoinCounter.RedCoinShake -= RedConiShake;
	}
}
