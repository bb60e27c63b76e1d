/*
 * Swings a child named _Transform about one local axis while a CheckDistance trigger reports the
 * player nearby, using a sine wave or an AnimationCurve applied to localEulerAngles. Awake finds
 * the child and the trigger, sets the curve's wrap mode and starts the clock. OnEnable binds the
 * chosen angle function and subscribes to the trigger and to GameManager's reset. Start applies
 * one rotation and records it as the reset pose. While the player is near, the coroutine reapplies
 * the angle every frame, and in curve mode RiseEvent raises the hit and reset events.
 */
using UnityEngine;
using System.Collections;

public class FreeRotation : MonoBehaviour
{

    public enum RotationUsage
    {
        Swing,
        Fall
    }

    public enum RotationDirection
    {
        X,
        Y,
        Z
    }

    public enum RotationType
    {
        MathSin,
        Curve
    }

    public enum AnimationType
    {
        Loop,
        PingPong,
        OneShot
    }

    /// <summary>
    /// Editor Variables.
    /// </summary>
    //----------------------------------------------------------//
    public RotationType rotationType;
    public RotationDirection rotationDirection;
    public RotationUsage rotationUsage;
    public AnimationType animationType;

    public float speed;
    public float range;
    public float timeOffset;

    public AnimationCurve animationCurve;

    public bool centerAnimation;
    public bool riseEvent;

    //Gizmo Variables.
    public bool showHandle;
    //----------------------------------------------------------//


    /// <summary>
    /// Cache Variables.
    /// </summary>
    //----------------------------------------------------------//
    #region events
    public event System.Action OnHitObject;

    public event System.Action OnPlayerEnter;

    public event System.Action OnResetAnimation;
    #endregion
    CheckDistance _checkDistance;
    Transform _transform;
    Vector3 _startUpRotation;
    /// <summary>
    /// This is the pose after Start's first RotateObj, and Reset returns to it rather than to the
    /// raw start angles.
    /// </summary>
    Vector3 _resettedRotation;
    float _selectedComponent;
    bool _isPlayerNear;
    bool _eventRised;
    float _startTime;
    /// <summary>
    /// Scratch vector that holds the rotated axis; its other components stay zero so they can be
    /// added to the other current angles.
    /// </summary>
    Vector3 _rotatedAxisAngles = Vector3.zero;
    delegate float ObjectRotationType();
    ObjectRotationType _objectRotationType;

    float _timeOffset
    {
        get
        {
            // Scales by π and clamps to [-π, π], so timeOffset 0.5 gives about 1.571 while
            // timeOffset 2 is clamped to about 3.142.
            return Mathf.Clamp(timeOffset * Mathf.PI, -Mathf.PI, Mathf.PI);
        }
    }
    //----------------------------------------------------------//

    /// <summary>
    /// Unity Funcions.
    /// </summary>
    //----------------------------------------------------------//
    void Awake()
    {
        _transform = transform.FindChild("_Transform");

        // Base Euler angles, in degrees, to which each frame's offset is added.
        _startUpRotation = _transform.localEulerAngles;

        // A _CheckDistance beside this object under the parent takes priority, and this object's
        // own child of that name is then destroyed.
        if (transform.parent != null && transform.parent.FindChild("_CheckDistance"))
        {
            _checkDistance = transform.parent.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
            Destroy(transform.FindChild("_CheckDistance").gameObject);
        }
        else
        {
            _checkDistance = transform.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
        }

        // postWrapMode decides what Evaluate returns past the last key, and Curve depends on it
        // because its time grows without bound.
        switch (animationType)
        {
            case AnimationType.Loop:
                animationCurve.postWrapMode = WrapMode.Loop;
                break;

            case AnimationType.PingPong:
                animationCurve.postWrapMode = WrapMode.PingPong;
                break;

            case AnimationType.OneShot:
                animationCurve.postWrapMode = WrapMode.Once;
                break;
        }

        // Set here so Start's first curve evaluation measures from about zero; PlayerTrigger
        // resets it later.
        _startTime = Time.time;
    }

    /// <summary>
    /// OnEnable.
    /// </summary>
    void OnEnable()
    {
        // Unity runs OnEnable before Start, so the delegate already has a target when Start calls
        // RotateObj.
        if (rotationType == RotationType.MathSin)
        {
            _objectRotationType += MathSin;
        }
        else if (rotationType == RotationType.Curve)
        {
            _objectRotationType += Curve;
        }

        if (_checkDistance)
        {
            _checkDistance.OnPlayerTrigger += PlayerTrigger;
        }

        GameManager.OnResetCharacter += Reset;
    }

    /// <summary>
    /// OnDisable.
    /// </summary>
    void OnDisable()
    {
        if (rotationType == RotationType.MathSin)
        {
            _objectRotationType -= MathSin;
        }
        else if (rotationType == RotationType.Curve)
        {
            _objectRotationType -= Curve;
        }

        if (_checkDistance)
        {
            _checkDistance.OnPlayerTrigger -= PlayerTrigger;
        }

        GameManager.OnResetCharacter -= Reset;
    }

    void Start()
    {
        // Applies the computed angle once so the object shows its phased pose before the player
        // arrives, then stores that pose as the reset target.
        RotateObj();
        _resettedRotation = _transform.localEulerAngles;
    }
    //----------------------------------------------------------//


    /// <summary>
    /// Coroutine Funcions.
    /// </summary>
    //----------------------------------------------------------//
    IEnumerator RotateObjectCoRoutine()
    {
        // The loop ends on the next frame after _isPlayerNear turns false.
        while (_isPlayerNear)
        {
            RotateObj();
            yield return null;
        }
    }
    //----------------------------------------------------------//


    /// <summary>
    /// Custom Funcions.
    /// </summary>
    //----------------------------------------------------------//
    void RotateObj()
    {
        // (int)rotationDirection maps X, Y and Z to indices 0, 1 and 2; the angle is the offset
        // plus the start angle on that axis.
        _rotatedAxisAngles[(int) rotationDirection] = _objectRotationType() + _startUpRotation[(int) rotationDirection];
        Vector3 _otherAxesAngles = _transform.localEulerAngles;
        // Keeps the other two Euler angles as currently read and replaces the chosen one, e.g. Z
        // start 10 with offset 15 sets z to 25.
        _otherAxesAngles[(int)rotationDirection] = 0;
        _transform.localEulerAngles = _rotatedAxisAngles + _otherAxesAngles;
    }

    float MathSin()
    {
        // Returns degrees between -range/2 and +range/2 from absolute time, e.g. ±30 for range 60;
        // _startTime does not affect it.
        float _moveVal = Mathf.Sin(Time.time * speed + _timeOffset) * (range / 2);

        return _moveVal;
    }

    float Curve()
    {
        // Curve time counts from _startTime, which each trigger change resets; a 0..1 curve gives
        // 0..range degrees.
        float _moveVal = animationCurve.Evaluate((Time.time - _startTime) * speed + _timeOffset) * range;

        // Curve runs only from RotateObj, so the events are checked during Start's call and while
        // the coroutine runs.
        RiseEvent();

        if (centerAnimation)
        {
            // Shifts the result by half the range, so a 0..1 curve maps to -range/2..+range/2.
            _moveVal -= 0.5f * range;
        }

        return _moveVal;
    }

    //rise event stops when item stops moving eg. at different offset.00000
    void RiseEvent()
    {
        if (riseEvent)
        {
            // Needs at least two keys; the second key's time marks the hit moment within each
            // unit-length cycle.
            float _triggerTime = animationCurve.keys[1].time;

            int _timeOffsetSign = _timeOffset < 0 ? -1 : 1;

            float _timeOffsetRepeat = Mathf.Abs(_timeOffset) % 1;

            // For example, timeOffset -0.25 gives a signed fraction of -0.785; with speed 1 and
            // 0.5 s elapsed the cycle time is -0.285, which matches neither branch because C#'s %
            // keeps the sign.
            float _fullTimeEval = ((Time.time - _startTime) * speed + _timeOffsetRepeat * _timeOffsetSign) % 1;

            //activate on repeat
            if (_fullTimeEval > _triggerTime && !_eventRised)
            {
                // The latch makes OnHitObject fire once per cycle, when the cycle time passes the
                // trigger key.
                _eventRised = true;
                if (OnHitObject != null)
                {
                    OnHitObject();
                }
            }

            else if (_fullTimeEval >= 0 && _fullTimeEval < _triggerTime && _eventRised && animationCurve.postWrapMode != WrapMode.Once)
            {
                // Clears the latch when the cycle wraps back before the trigger time, which lets
                // the next cycle hit again; this is skipped for Once.
                _eventRised = false;
                if (OnResetAnimation != null)
                {
                    OnResetAnimation();
                }
            }
        }
    }

    void PlayerTrigger(bool isPlayerNear)
    {
        _isPlayerNear = isPlayerNear;
        // Both entering and leaving restart the clock that Curve and RiseEvent measure from.
        _startTime = Time.time;
        if (_isPlayerNear)
        {
            // Started by name so the string-based StopCoroutine calls can find it; OnPlayerEnter
            // is raised only when riseEvent is set.
            StartCoroutine("RotateObjectCoRoutine");
            if (riseEvent && OnPlayerEnter != null)
            {
                OnPlayerEnter();
            }
        }
        else
        {
            // Leaving stops the coroutine by name in every case; the loop would also exit on its
            // own once _isPlayerNear is false.
            StopCoroutine("RotateObjectCoRoutine");
        }
    }

    void Reset()
    {
        // Runs on GameManager.OnResetCharacter: it stops the rotation, restores the pose recorded
        // in Start and clears the hit latch.
        StopCoroutine("RotateObjectCoRoutine");
        _transform.localEulerAngles = _resettedRotation;
        _eventRised = false;
    }
    //----------------------------------------------------------//
}//end of Class FreeRotation
