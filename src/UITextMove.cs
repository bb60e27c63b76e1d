/*
 * Scrolls this object with DOTween. From Start it moves linearly to x 0 at targetTrans's local
 * height over 20 seconds, forever. Play kills the running tweens and starts a new endless 20-second
 * scroll to height 2500 from where it stands.
 */
using UnityEngine;
using DG.Tweening;

public class UITextMove : MonoBehaviour {
    public Transform targetTrans;
	// Use this for initialization
	void Start () {
        float tempHeight = targetTrans.localPosition.y;
        // SetLoops(-1) repeats without end, each loop jumping back to the start position.
        transform.DOLocalMove(new Vector3(0, tempHeight, 0), 20).SetEase(Ease.Linear).SetLoops(-1);
	}

    public void Pause()
    {
        transform.DOPause();
    }
    public void Play()
    {
        transform.DOKill();
        transform.DOLocalMove(new Vector3(0, 2500, 0), 20).SetEase(Ease.Linear).SetLoops(-1);
    }
}
