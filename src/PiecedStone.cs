/*
 * Breaks a stone apart when the player enters a trigger. A PiecedStoneTrigger on stoneTrigger
 * raises the enter event, which starts three coroutines in parallel: one shakes the stone, one
 * drops and spins each mesh piece in turn after a delay, and one turns off collision with the
 * player. Optional sound effects play on entry and at the break. Awake records the start pose of
 * the stone and of each piece found under _Mesh. Reset, run on GameManager.OnResetCharacter, stops
 * all coroutines, restores those poses and turns collision back on.
 */
using UnityEngine;
using System.Collections;

public class PiecedStone : MonoBehaviour {
    /*******************************
        Editor Variables
    *************************************/
    //------------------------------------------------//
    public GameObject stoneTrigger;
    public BoxCollider stoneCollider;
    public Transform piecedStoneTransform;

    public float fallSpeed;
    public float fallRange;

	public float shakeDuration;

	public float waitTimeToBreak;

    public AnimationCurve animationCurve;
    public float waitForNextFall;

    public bool useSFXOnEnter;
    public AudioClip sfxClipOnEnter;

    public bool useSFXOnDisable;

    public AudioClip sfxClipOnDisable;
    //------------------------------------------------//

    /*******************************
        Cache Variables
    *************************************/
    //------------------------------------------------//
    CharacterController _player;

    Vector3 _piecedStoneTransformStartRotation;
    /// <summary>
    /// These arrays run parallel to _pieces by index.
    /// </summary>
    Vector3[] _piecesStartPosition;
    Vector3[] _piecesStartRotation;
    Transform[] _pieces;

    /// <summary>
    /// Fraction of fallSpeed used for random variation, so 0.4 allows ±40%.
    /// </summary>
    public float fallRandomness = .4f;
    public float waitTimeToDisableCollision = .3f;
    
    public float shakeSpeed = 25;
    public float shakeAngleMult = 15;
    //------------------------------------------------//

    /// <summary>
    /// MonoBheadviour Functions
    /// </summary>
    //------------------------------------------------//

    void Awake() {
        _piecedStoneTransformStartRotation = piecedStoneTransform.localEulerAngles;

        Transform _stonePieces = piecedStoneTransform.FindChild("_Mesh");

        // Pieces are the transforms GetChildExtension returns for MeshRenderer under _Mesh; their
        // order decides which piece falls first, because each delay is index × waitForNextFall.
        _pieces = GetChildExtension.GetChildsByComponent(_stonePieces, "MeshRenderer");

        _piecesStartPosition = new Vector3[_pieces.Length];
        _piecesStartRotation = new Vector3[_pieces.Length];

        for (int i = 0 ; i < _pieces.Length ; i++) {
            // Positions are recorded in world space and rotations as local Euler angles; Reset
            // restores each in the same space.
            _piecesStartPosition[i] = _pieces[i].position;
            _piecesStartRotation[i] = _pieces[i].localEulerAngles;
        }
    }

    void Start() {
        // Requires an object tagged Player with a CharacterController, which DisableCollision and
        // Reset pass to IgnoreCollision.
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>();
    }

    void OnEnable() {
        // Subscribes through the trigger object's PiecedStoneTrigger while enabled; OnDisable
        // removes the handler.
        stoneTrigger.GetComponent<PiecedStoneTrigger>().OnPlayerTriggerEnter += PlayerTriggerEnter;

        GameManager.OnResetCharacter += Reset;

    }

    void OnDisable() {
        stoneTrigger.GetComponent<PiecedStoneTrigger>().OnPlayerTriggerEnter -= PlayerTriggerEnter;

        GameManager.OnResetCharacter -= Reset;
    }
    //------------------------------------------------//

    /// <summary>
    /// Event Functions.
    /// </summary>
    private void PlayerTriggerEnter() {
        // All three start at once: the shake runs for shakeDuration, the pieces start after
        // waitTimeToBreak, and collision drops after waitTimeToDisableCollision, which is 0.3 s by
        // default.
        StartCoroutine(BreakStone(waitTimeToBreak));
        StartCoroutine(ShakeStone(shakeDuration));
        StartCoroutine(DisableCollision( waitTimeToDisableCollision) );

        if ( useSFXOnEnter ) {
            PlaySFX(sfxClipOnEnter);
        }
    }
    //------------------------------------------------//

    /// <summary>
    /// Courutines Functions.
    /// </summary>
    //------------------------------------------------//
    IEnumerator BreakStone(float waitTime) {
        yield return new WaitForSeconds(waitTime);

        if ( useSFXOnDisable ) {
            PlaySFX(sfxClipOnDisable);
        }

        for (int i = 0 ; i < _pieces.Length ; i++) {
			
            // Each piece gets its own move and rotate coroutines, both delayed by index ×
            // waitForNextFall, so piece 3 with 0.1 waits 0.3 s.
            StartCoroutine(MovePieces(_pieces[i], i));
            StartCoroutine(RotatePieces(_pieces[i], i));
        }
    }

    IEnumerator MovePieces(Transform meshTransform, int id) {
        yield return new WaitForSeconds(id * waitForNextFall);

        float _t = 0;
        Vector3 _pieceStartPosition = meshTransform.localPosition;
        Vector3 _piecePosition = _pieceStartPosition;

        // With fallSpeed 2 and fallRandomness 0.4, the speed is drawn between 1.2 and 2.8.
        float _randomFallSpeed = fallSpeed + Random.Range(fallSpeed * -fallRandomness, fallSpeed * fallRandomness);

        // The duration uses the base fallSpeed, 0.5 s for speed 2, so a piece with random speed
        // 2.8 reaches curve time 1.4 in that time.
        while (_t < 1 / fallSpeed) {
            _t += Time.deltaTime;

            // The curve value times fallRange lowers the piece from its local start height; a
            // value of 1 drops it by fallRange.
            _piecePosition.y = animationCurve.Evaluate(_t * _randomFallSpeed) * -fallRange + _pieceStartPosition.y;
            meshTransform.localPosition = _piecePosition;

            yield return null;
        }
    }

    IEnumerator RotatePieces(Transform meshTransform, int id) {
        yield return new WaitForSeconds(id * waitForNextFall);

        float _t = 0;
        Vector3 _pieceLocalEuler = meshTransform.localEulerAngles;

        float _rndRange = .4f;
        // Spin speed varies by a fixed ±0.4 rather than by a proportion of fallSpeed.
        float _randomFallSpeed = Random.Range(fallSpeed - _rndRange, fallSpeed + _rndRange);
        float _randomRotationVal = Random.Range(-50f, 50f);

        while (_t < 1 / fallSpeed) {
            _t += Time.deltaTime;

            // Spins about local y by up to ±50 degrees scaled by the curve; x and z keep their
            // values from when the spin started.
            _pieceLocalEuler.y = animationCurve.Evaluate(_t * _randomFallSpeed) * _randomRotationVal;
            meshTransform.localEulerAngles = _pieceLocalEuler;
            yield return null;
        }
    }

    IEnumerator ShakeStone(float time) {
        float t = 0;
        float rot = 0;

        float rotMult = 0;

        Vector3 cachedLocalRotation = _piecedStoneTransformStartRotation;

        // A random phase between 0 and about π, so separate stones are unlikely to shake in step.
        float randomOffset = Random.Range(0f, 3.14f);

        while (t < time) {
            t += Time.deltaTime;

            rotMult = t;

            // The amplitude grows with elapsed time, so at t=0.5 with shakeAngleMult 15 the tilt
            // peaks at ±7.5 degrees.
            rot = rotMult * Mathf.Sin((Time.time + randomOffset) * shakeSpeed) * shakeAngleMult;

            // Replaces x and keeps y and z at the stone's start rotation.
            cachedLocalRotation = new Vector3(rot, cachedLocalRotation.y, cachedLocalRotation.z);
            piecedStoneTransform.localEulerAngles = cachedLocalRotation;

            yield return null;
        }
    }

    IEnumerator DisableCollision(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        // Lets the player pass through stoneCollider; Reset turns collision back on.
        Physics.IgnoreCollision(stoneCollider, _player, true);
    }
    //------------------------------------------------//

    /// <summary>
    ///  Custom Functions.
    /// </summary>
    //------------------------------------------------//
    void PlaySFX(AudioClip clip) {
        // Passes the clip and this stone's transform to AudioManager.PlaySFX3d.
        AudioManager.Instance.PlaySFX3d(clip, transform, 1, true);
    }

    void Reset() {
        // Coroutines are stopped first so none of them overwrites the restored poses on a later
        // frame.
        StopAllCoroutines();
        Physics.IgnoreCollision(stoneCollider, _player, false);

        piecedStoneTransform.localEulerAngles = _piecedStoneTransformStartRotation;
        // Restores each piece's world position and local rotation from the arrays filled in Awake.
        for (int i = 0 ; i < _piecesStartPosition.Length ; i++) {
            _pieces[i].position = _piecesStartPosition[i];
            _pieces[i].localEulerAngles = _piecesStartRotation[i];
        }
    }
    //------------------------------------------------//
}
