/*
 * On start, pops the object in from 1.5x scale and plays particleFX.
 */
using UnityEngine;
using DG.Tweening;

public class StarFX : MonoBehaviour {
	public ParticleSystem particleFX;
	void Start () {
		transform.DOScale (1.5f,0.3f).From ().SetEase (Ease.OutQuint);
		particleFX.Play ();
	}
	

}
