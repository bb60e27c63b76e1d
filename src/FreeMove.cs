/*
 * Oscillates a child named _Transform along one local axis while a CheckDistance component reports
 * the player nearby, using either a sine wave or an AnimationCurve. Awake finds the child and the
 * trigger and sets the curve's wrap mode. OnEnable binds the chosen offset function to a delegate
 * and subscribes to the trigger and to GameManager's reset, and PlayerTrigger starts or stops the
 * MoveObject coroutine. Each frame the coroutine writes start position plus offset into the chosen
 * axis. In curve mode, RiseEvent raises OnHitObject and OnResetAnimation as each cycle passes the
 * curve's second key.
 */
using UnityEngine;
using System.Collections;

public class FreeMove : MonoBehaviour 
{

    public enum MoveDirection
    {
        X, Y, Z
    }

    public enum MoveType
    {
        MathSin, Curve
    }

    public enum AnimationType
    {
        Loop, PingPong, OneShot
    }

    /// <summary>
    /// Editor Variables
    /// </summary>
    //--------------------------------------------------------//
    public MoveType moveType;
    public MoveDirection moveDirection;
    public AnimationType animationType;

    public float speed;
    public float range;
    public float timeOffset;

    public AnimationCurve animationCurve;

    public bool centerAnimation;
    public bool riseEvent;
    public bool reverseAnimation;

    //gizmo vars
    public bool showHandle;

    //--------------------------------------------------------//


    /// <summary>
    /// Cache Variables.
    /// </summary>
    //--------------------------------------------------------//
    Transform _transform;
    Vector3 _startUpPosition;
    float _selectedComponent;
    bool _isPlayerNear;
    bool _eventRised;
    float _startTime;
    CheckDistance _checkDistance;
    PlayerState _playerState;
    #region Events

    public event System.Action OnHitObject;

    public event System.Action OnPlayerEnter;

    public event System.Action OnResetAnimation;
    #endregion
    /// <summary>
    /// Scratch vector that holds the moved axis; its other components stay zero, so adding it to
    /// the other axes of the current position rebuilds the full position.
    /// </summary>
    Vector3 _movedAxisPosition = Vector3.zero;
    /// <summary>
    /// Set to -1 when reverseAnimation is on, which flips the sign of the offset in both MathSin
    /// and Curve.
    /// </summary>
    int _reverseAnimationMult;
  
    delegate float ObjectMoveType();
    ObjectMoveType _objectMoveType;

    /// <summary>
    /// Scales the inspector value by π and does not clamp it, so timeOffset 0.5 gives about 1.571
    /// and timeOffset 2 gives about 6.283.
    /// </summary>
    float _timeOffset
    {
        get
        {
            return timeOffset * Mathf.PI;
        }
    }
    //--------------------------------------------------------//

    /// <summary>
    /// OnEnable.
    /// </summary>
    void OnEnable() {
        // The delegate is combined with +=, so OnDisable must remove the same method; moveType is
        // read at both points to pick it.
        if( moveType == MoveType.MathSin )  {
            _objectMoveType += MathSin;  
        }  else if ( moveType == MoveType.Curve ) {
            _objectMoveType += Curve;
        }
        
        // Awake runs before the first OnEnable, so _checkDistance is already found when this
        // subscription is made.
        if ( _checkDistance ) {
            _checkDistance.OnPlayerTrigger += PlayerTrigger;
        } 

        GameManager.OnResetCharacter += Reset;
    }

    /// <summary>
    /// OnDisable.
    /// </summary>
    void OnDisable() {
        if ( moveType == MoveType.MathSin ) {
            _objectMoveType -= MathSin;
        } else if ( moveType == MoveType.Curve ) {
            _objectMoveType -= Curve;
        }


        if ( _checkDistance ) {
            _checkDistance.OnPlayerTrigger -= PlayerTrigger;
        }

        GameManager.OnResetCharacter -= Reset;
    }

    /// <summary>
    /// Unity Functions.
    /// </summary>
    //--------------------------------------------------------//
    void Awake() {
        // The moving part is this child, so this object's own transform stays fixed as the anchor.
        _transform = transform.FindChild("_Transform");

        // Base to which each frame's offset is added; Reset restores it.
        _startUpPosition = _transform.localPosition;

        _reverseAnimationMult = reverseAnimation ? -1 : 1;

        // A _CheckDistance beside this object under the parent takes priority, and this object's
        // own child of that name is then destroyed.
        if( transform.parent != null && transform.parent.FindChild("_CheckDistance")) {
            _checkDistance = transform.parent.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
            Destroy(transform.FindChild("_CheckDistance").gameObject);
        } else {
            _checkDistance = transform.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
        }

        // postWrapMode decides what Evaluate returns past the last key, and Curve depends on it
        // because its time grows without bound.
        switch (animationType) {
            case AnimationType.Loop :
                animationCurve.postWrapMode = WrapMode.Loop;
                break;
            case AnimationType.PingPong :
                animationCurve.postWrapMode = WrapMode.PingPong;
                break;
            case AnimationType.OneShot :
                animationCurve.postWrapMode = WrapMode.Once;
                break;
        }
    }

    void Start() {
        // Requires an object tagged Player with a PlayerState component; PlayerTrigger reads
        // isDead from it.
        _playerState = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
    }
    //--------------------------------------------------------//


    /// <summary>
    /// Coroutine Functions.
    /// </summary>
    //--------------------------------------------------------//
    IEnumerator MoveObject() {
        // The loop ends on the next frame after _isPlayerNear turns false, even when PlayerTrigger
        // skips StopCoroutine.
        while ( _isPlayerNear ) {
            // (int)moveDirection maps X, Y and Z to vector indices 0, 1 and 2.
            _movedAxisPosition[( int )moveDirection] = _objectMoveType() + _startUpPosition[( int ) moveDirection];
            // Zeroing the moved axis in a copy keeps the other axes; for example, axis Y with
            // start 2, offset 0.5 and current position (3, 1.7, 4) gives (3, 2.5, 4).
            Vector3 _otherAxesPosition = _transform.localPosition;
            _otherAxesPosition[( int ) moveDirection] = 0;
            _transform.localPosition = _movedAxisPosition + _otherAxesPosition;
            yield return null;
        }
    }
    //--------------------------------------------------------//


    /// <summary>
    /// Custom Functions.
    /// </summary>
    //--------------------------------------------------------//
    float MathSin() {
        // Uses absolute Time.time, not _startTime, so the phase carries on across triggers; the
        // offset swings between -range/2 and +range/2, e.g. ±2 for range 4.
        float _moveVal = Mathf.Sin((Time.time )* speed + _timeOffset) * (range / 2) * _reverseAnimationMult;

        return _moveVal;
    }

    float Curve() {
        // Time counts from the last trigger change, so the curve restarts each time the player
        // arrives or leaves; a 0..1 curve gives an offset of 0..range.
        float _moveVal = animationCurve.Evaluate((Time.time - _startTime) * speed + _timeOffset) *  range * _reverseAnimationMult;

        // Curve runs only from MoveObject, so the events are checked only while the object is
        // moving.
        RiseEvent();

        // Shifts the result by half the range, so a 0..1 curve maps to -range/2..+range/2.
        if ( centerAnimation ) {
            _moveVal -= 0.5f * range * _reverseAnimationMult;
        }

        return _moveVal;
    }

    //rise event stops when item stops moving eg. at different offset.00000
    void RiseEvent() {
        if ( riseEvent ) {
            // Needs at least two keys; the second key's time marks the hit moment within each
            // unit-length cycle.
            float _triggerTime = animationCurve.keys[1].time;

            int _timeOffsetSign = _timeOffset < 0 ? -1 : 1;

            float _timeOffsetRepeat = Mathf.Abs(_timeOffset) % 1;

            // Keeps the fractional part of the offset with its sign; for example, timeOffset 0.5
            // gives 0.571, and with speed 1 and 2.2 s elapsed the cycle time is (2.2+0.571)%1 ≈
            // 0.771.
            float _fullTimeEval = ((Time.time - _startTime) * speed + _timeOffsetRepeat * _timeOffsetSign) % 1;

            //activate on repeat
            if ( _fullTimeEval > _triggerTime && !_eventRised ) {
                // The latch makes OnHitObject fire once per cycle, when the cycle time passes the
                // trigger key.
                _eventRised = true;
                if ( OnHitObject != null ) {
                    OnHitObject(); 
                }
            }

            else if ( _fullTimeEval >= 0 && _fullTimeEval < _triggerTime && _eventRised &&
                     animationCurve.postWrapMode != WrapMode.Once ) {
                // Clears the latch after the cycle wraps back before the trigger time; this is
                // skipped for Once so the hit happens once, and negative remainders from % never
                // qualify.
                _eventRised = false;
                if ( OnResetAnimation != null ) {
                    OnResetAnimation(); 
                }
            }
        }
    }

    void PlayerTrigger(bool isPlayerNear) {
        _isPlayerNear = isPlayerNear;
        // Both entering and leaving restart the clock that Curve and RiseEvent measure from.
        _startTime = Time.time;
        if ( _isPlayerNear ) {
            // Started by name so the string-based StopCoroutine calls in this class can find it.
            StartCoroutine("MoveObject");

            // OnPlayerEnter is raised only when riseEvent is set.
            if ( riseEvent && OnPlayerEnter != null ) {
                OnPlayerEnter();
            }
        }  else if ( !_playerState.isDead ) {
            // When the player leaves while dead, the coroutine is not stopped here, but it still
            // exits next frame; Reset later restores the position.
            StopCoroutine("MoveObject");
        }
    }

    void Reset() {
        // Runs on GameManager.OnResetCharacter: it stops the motion, restores the start position
        // and clears the latch so the next pass can hit again.
        StopCoroutine("MoveObject");
        _transform.localPosition = _startUpPosition;
        _eventRised = false;
    }
    //--------------------------------------------------------//


}//end of Class FreeMove
