/*
 * Moves the camera between preset Transforms: Move snaps it to pos[from], then eases it to pos[to]
 * in 0.3 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class CameraMove : MonoBehaviour {
    //0主页 1选人 2游戏
    public Transform[] pos;
    Transform trans;
	// Use this for initialization
	void Start () {
        trans = transform;
	}
	
    public void Move(int from,int to)
    {
        // Both indices must be within pos, and Start must have run so trans is set.
        trans.position = pos[from].position;
        trans.DOMove(pos[to].position, 0.3f).SetEase(Ease.OutQuad);
    }
}
