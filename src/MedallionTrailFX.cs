/*
 * When MoveTrail is called, flies this object toward MedallionFxManager's trailTarget for a fixed
 * time, turning gradually toward the target while moving forward, then snaps it back. Awake caches
 * the transform, and Start records the world position that is restored after each flight.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MedallionTrailFX : MonoBehaviour
{
    /// <summary>
    /// Unity Functions.
    /// </summary>
    //------------------------------------------------------//
    private void Awake() {
        _transform = transform;
    }

    public void MoveTrail() {
        // Started by name, so a string-based StopCoroutine could find it.
        StartCoroutine("MoveTrailFX");
    }

    private void Start() {
        _startPosition = _transform.position;
    }

    //------------------------------------------------------//

    /// <summary>
    /// Custom Functions.
    /// </summary>
    //------------------------------------------------------//

    private IEnumerator MoveTrailFX() {
        float _t = 0;

        while (_t < _duration) {
            _t += Time.deltaTime;

            //rotate the transform forward vector towards the target direction by one step
            float _step = 15 * Time.deltaTime;

            // The target is read again each frame, so a moving target is followed.
            var _targetDir = MedallionFxManager.Instance.trailTarget - _transform.position;
            // A magnitude delta of 0 keeps the length of the forward vector unchanged while its
            // direction turns.
            var _newDir = Vector3.RotateTowards(_transform.forward, _targetDir, _step, 0.0f);
            _transform.rotation = Quaternion.LookRotation(_newDir);

            // Translate moves in local space by default, so the object moves along its new facing
            // at 40 units per second, about 30 units over the 0.75 s flight.
            _transform.Translate(Vector3.forward * Time.deltaTime * _speed);
            
            yield return null;
        }

        // Snapping back after the loop leaves the object ready for the next MoveTrail call.
        _transform.position = _startPosition;
    }

    //------------------------------------------------------//	



    /// <summary>
    /// Private Variables.
    /// </summary>
    //------------------------------------------------------//

    Transform _transform;
    Vector3 _startPosition;

    float _speed = 40f;
    float _duration = .75f;
    //------------------------------------------------------//	
}
