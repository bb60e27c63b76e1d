using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// When the player reaches this checkpoint, the respawn position is updated and the totem plays its activation animation.
/// </summary>

public class CheckPointTrigger : MonoBehaviour
{
    #region Fields

    public Transform reSpawnPoint; // Where the player respawns after death.

    public GameObject fx;

    public Transform headTransform;
    public Transform leftWing;
    public Transform rightWing;
    public Transform featherRoot;

    public GameObject eyeHeadNormal;
    public GameObject eyeHeadClosed;
    public GameObject eyeBottomNormal;
    public GameObject eyeBottomClosed;

    public GameObject heartGlowObject;

    public AudioClip sfx;

    public AnimationCurve animationCurve;

    public Color[] heartDesiredColor = new Color[4]; // One heart color per group of ten levels.

    private int _gameObjectId;

    private bool _dead;
    private bool _hasReached;

    private Vector3 _headDesiredPosition;

    private Color _heartStartColor;
    private Color _heartDesiredColor;

    private Transform[] _sortedFeatherChilds;

    private Vector3[] _featherDesiredPosition = new Vector3[17];

    #endregion

    #region Events

    /// <summary>
    /// Passes the respawn position and the player's rotation direction to the subscribers.
    /// </summary>
    public static event Action<Vector3, int> CheckPointPosition;

    /// <summary>
    /// Notifies the subscribers which checkpoint has been activated.
    /// </summary>
    public static event Action<int> OnActivateCheckPoint;

    #endregion

    #region Methods

    /// <summary>
    /// Move the totem parts to their start positions and choose the heart color of the current level.
    /// </summary>
    void Awake()
    {
        _gameObjectId = fx.GetInstanceID();

        _headDesiredPosition = headTransform.localPosition;

        Vector3 headStartPosition = _headDesiredPosition;
        headStartPosition.y = 3.6f;
        headTransform.localPosition = headStartPosition;

        Vector3[] featherStartPosition = new Vector3[17];

        _sortedFeatherChilds = featherRoot.GetChildsByName();

        for (int i = 0; i < 17; i++)
        {
            _featherDesiredPosition[i] = _sortedFeatherChilds[i].localPosition;
            featherStartPosition[i] = _featherDesiredPosition[i] - _sortedFeatherChilds[i].up * 1.8f;
            _sortedFeatherChilds[i].localPosition = featherStartPosition[i];
        }

        if (GameManager.Instance.levelId > 0 && GameManager.Instance.levelId < 11)
        {
            _heartDesiredColor = heartDesiredColor[0];
        }
        else if (GameManager.Instance.levelId > 10 && GameManager.Instance.levelId < 21)
        {
            _heartDesiredColor = heartDesiredColor[1];
        }
        else if (GameManager.Instance.levelId > 20 && GameManager.Instance.levelId < 31)
        {
            _heartDesiredColor = heartDesiredColor[2];
        }
        else if (GameManager.Instance.levelId > 30 && GameManager.Instance.levelId < 41)
        {
            _heartDesiredColor = heartDesiredColor[3];
        }

        _heartStartColor = _heartDesiredColor * 0.2f;

        heartGlowObject.renderer.material.color = _heartStartColor;

        eyeHeadNormal.renderer.enabled = false;
        eyeBottomNormal.renderer.enabled = false;
    }

    void OnEnable()
    {
        DeathTrigger.OnPlayerIsDead += PlayerIsDead;

        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        DeathTrigger.OnPlayerIsDead -= PlayerIsDead;

        GameManager.OnResetCharacter -= Reset;
    }

    /// <summary>
    /// When the living player reaches this checkpoint for the first time, store the respawn position and animate the totem.
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        if (!_dead && !_hasReached && col.CompareTag("Player"))
        {
            _hasReached = true;

            int rotDirection = col.GetComponent<PlayerMotor>().rotDirection;

            if (CheckPointPosition != null)
            {
                CheckPointPosition(reSpawnPoint.position, rotDirection);
            }

            if (OnActivateCheckPoint != null)
            {
                OnActivateCheckPoint(_gameObjectId);
            }

            AnimateTotem();

            AudioManager.Instance.PlaySFX(sfx, SoundType.SFX, 1.0f, 1.0f, true);
        }
    }

    /// <summary>
    /// Start all parts of the totem animation.
    /// </summary>
    void AnimateTotem()
    {
        StartCoroutine("MoveHead");
        StartCoroutine("MoveLeftArm");
        StartCoroutine("MoveRightArm");

        OpenEyes();

        StartCoroutine("GlowHeart");

        for (int i = 0; i < 17; i++)
        {
            StartCoroutine(MoveFeathers(i, _sortedFeatherChilds[i], _featherDesiredPosition[i]));
        }
    }

    IEnumerator MoveHead()
    {
        float _t = 0;
        float _speed = 3;

        Vector3 _pos = headTransform.localPosition;
        Vector3 _currentPos = Vector3.zero;
        Vector3 _targetPos = _pos;

        while (_t < 1.0f)
        {
            _t += Time.deltaTime * _speed;
            _currentPos.y = animationCurve.Evaluate(_t);
            _targetPos.y = _currentPos.y + _pos.y;
            headTransform.localPosition = _targetPos;
            yield return null;
        }
    }

    IEnumerator MoveLeftArm()
    {
        float _t = 0;
        float _speed = 3;

        Vector3 _rot = leftWing.localEulerAngles;
        Vector3 _currentAngle = Vector3.zero;
        Vector3 _targetRot = _rot;

        while (_t < 1.0f)
        {
            _t += Time.deltaTime * _speed;
            _currentAngle.z = animationCurve.Evaluate(_t) * -90;
            _targetRot.z = _currentAngle.z + _rot.z;
            leftWing.localEulerAngles = _targetRot;
            yield return null;
        }
    }

    IEnumerator MoveRightArm()
    {
        yield return new WaitForSeconds(0.1f);

        float _t = 0;
        float _speed = 3;

        Vector3 _rot = rightWing.localEulerAngles;
        Vector3 _currentAngle = Vector3.zero;
        Vector3 _targetRot = _rot;

        while (_t < 1.0f)
        {
            _t += Time.deltaTime * _speed;
            _currentAngle.z = animationCurve.Evaluate(_t) * 90;
            _targetRot.z = _currentAngle.z + _rot.z;
            rightWing.localEulerAngles = _targetRot;
            yield return null;
        }
    }

    /// <summary>
    /// Swap the closed eyes for the open ones.
    /// </summary>
    void OpenEyes()
    {
        eyeHeadClosed.renderer.enabled = false;
        eyeBottomClosed.renderer.enabled = false;

        eyeHeadNormal.renderer.enabled = true;
        eyeBottomNormal.renderer.enabled = true;
    }

    /// <summary>
    /// Move a feather up along its own axis, each feather slightly delayed after the previous one.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="feather"></param>
    /// <param name="desiredPos"></param>
    /// <returns></returns>
    IEnumerator MoveFeathers(int id, Transform feather, Vector3 desiredPos)
    {
        yield return new WaitForSeconds(0.02f * id);

        float _t = 0;
        float _speed = 3;

        Vector3 _pos = feather.localPosition;
        Vector3 _currentPos = Vector3.zero;
        Vector3 _targetPos = Vector3.zero;

        while (_t < 1.0f)
        {
            _t += Time.deltaTime * _speed;
            _currentPos = animationCurve.Evaluate(_t) * feather.up * 1.8f;
            _targetPos = _currentPos + _pos;
            feather.localPosition = _targetPos;
            yield return null;
        }
    }

    /// <summary>
    /// Fade the heart from its dim start color to its desired color.
    /// </summary>
    /// <returns></returns>
    IEnumerator GlowHeart()
    {
        float _t = 0;
        float _speed = 2;

        Color _newColor = new Color();

        while (_t < 1.0f)
        {
            _t += Time.deltaTime * _speed;
            _newColor = Color.Lerp(_heartStartColor, _heartDesiredColor, _t);
            heartGlowObject.renderer.material.color = _newColor;
            yield return null;
        }
    }

    void PlayerIsDead()
    {
        _dead = true;
    }

    void Reset()
    {
        _dead = false;
    }

    #endregion
}
