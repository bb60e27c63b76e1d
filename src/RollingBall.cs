using System.Collections;
using UnityEngine;

/// <summary>
/// When the player enters the trigger area, it triggers the rolling ball.
/// Attach this class to a initially kinematic, isTriggered off collider with rigidbody which mass is 25, elasticity of surface material is 0.1 & friction is 0.
/// This class only controls the physical rigid body, check RollingBallOnOffTrigger class for more details.
/// </summary>

public class RollingBall : MonoBehaviour
{
    #region Fields

    public float startUpSpeed = 25.0f;

    private float _yForce = 1500;

    public AudioClip rollSfx; // The GameObject plays some dynamic sounds, sush as rolling on the stone.

    public float timeOffset; // The time waites for SFX to start to play.

    private AudioSource _rollAudioSource;

    private Vector3 _startPosition;
    private Vector3 _startUpEulerAngles; // Store the ball's inital euler angles to reset the rotation to what it was at sart up.

    private GameObject _onOffTrigger;

    private RollingBallOnOffTrigger[] _rollingBallOnOffTrigger;

    private bool _isEnable;

    public GameObject dustFX; // This is the prefab that generates the fancy effect when rolling ball slides.

    private GameObject _dustFX;

    private ParticleSystem _fx;

    private Vector3 _contactPoint;
    #endregion

    #region Methods

    /// <summary>
    /// Do some initializations at the first frame.
    /// </summary>
    void Awake()
    {
        _startPosition = transform.position;
        _startUpEulerAngles = transform.eulerAngles;

        // Change the physic material's property to remove the problem discribed in the JumpPlayer.cs class.
        collider.material.frictionCombine = PhysicMaterialCombine.Average;
        collider.material.dynamicFriction = 0.0f;
        collider.material.staticFriction = 0.0f;

        // Prepare the ball to play, otherwise the ball will be stupidly fly far away when it starts to play for the first time.
        rigidbody.isKinematic = true; // Turn on "Kinematic" mode so the ball stays still until it is triggered.
        rigidbody.Sleep();

        _rollingBallOnOffTrigger = transform.parent.gameObject.GetComponentsInChildren<RollingBallOnOffTrigger>();

        _dustFX = Instantiate(dustFX) as GameObject;
        _dustFX.transform.parent = this.transform;
        _dustFX.transform.localPosition = Vector3.zero; // Locate the fx on the ball.

        _fx = _dustFX.GetComponentInChildren<ParticleSystem>();

        _fx.enableEmission = false;
    }

    /// <summary>
    /// Add delegates.
    /// </summary>
    void OnEnable()
    {
        DeathTrigger.OnPlayerIsDead += PlayerIsDead;

        GameManager.OnResetCharacter += Reset;
 
        // To trigger the rolling ball.
        for (var i = 0; i < 2; i++)
        {
            _rollingBallOnOffTrigger[i].OnRollingBallEnable += RollingBallEnable;
        }
    }

    /// <summary>
    /// Remove delegates.
    /// </summary>
    void OnDisable()
    {
        DeathTrigger.OnPlayerIsDead -= PlayerIsDead;

        GameManager.OnResetCharacter -= Reset;

        // To trigger the rolling ball.
        for (var i = 0; i < 2; i++)
        {
            _rollingBallOnOffTrigger[i].OnRollingBallEnable -= RollingBallEnable;
        }
    }

    void FixedUpdate()
    {
        if (_isEnable)
        {
            // Generate a fancy visual effect on the ball.
            _dustFX.transform.eulerAngles = Vector3.zero; // Avoid the rotation changing by the ball's rotating.
        }    
    }

    /// <summary>
    /// Apply the specific force to the rolling ball.
    /// </summary>
    /// <param name="duration"></param>
    /// <returns></returns>
    IEnumerator ApplyForce(float duration) 
    {
        float _t = 0.0f;

        while (_t < 1.0f) 
        {
            _t += Time.deltaTime * (1.0f / duration);

            Vector3 _forceVector = Vector3.up * -100;

            rigidbody.AddForce(_forceVector, ForceMode.Impulse);

            yield return new WaitForFixedUpdate();
        }
    }
    
    /// <summary>
    /// Play audio after a specific time offset.
    /// </summary>
    /// <param name="duration"></param>
    /// <returns></returns>
    IEnumerator PlaySFX(float duration)
    {
        yield return new WaitForSeconds(duration);

        _rollAudioSource = AudioManager.Instance.PlaySFX3d(rollSfx, transform, 1.0f, false);
    }

    /// <summary>
    /// Stop the audio in a specific time.
    /// </summary>
    /// <param name="duration"></param>
    /// <returns></returns>
    IEnumerator StopSFX(float duration)
    {
        float _t = 1.0f;

        while (_t > 0.0f)
        {
            _t -= Time.deltaTime * (1.0f / duration);

            if (_rollAudioSource != null)
            {
                // Change the audio volume from 1 to 0.
                _rollAudioSource.volume = _t;
            }

            yield return null;
        }

        if (_rollAudioSource != null)
        {
            // Once the volume is 0, stop this audio clip from playing.
            AudioManager.Instance.StopSFX(_rollAudioSource);
        }
    }
    
    /// <summary>
    /// When the player dies, gradually stop the ball from spinning.
    /// Here we use two ways to stop the ball to roll:
    /// 1. Using the physics material "Dynamic Friction", which smooths the the speed down and stop the ball at a reasonable position.
    /// 2. Giving the ball a very strong rely force to imperatively force the ball to the ground.
    /// </summary>
    void PlayerIsDead()
    {
        // Way 1 - Change the physic material's property to stop the ball's spinning.
        collider.material.dynamicFriction = 1.0f;

        StartCoroutine(StopSFX(1.5f));

        // Way 2 - Let the ball drop down in 2 seconds.
        _isEnable = false;
        StartCoroutine(ApplyForce(2.0f));
    }

    /// <summary>
    /// Reset all fields when the player is dead.
    /// </summary>
    void Reset()
    {
        transform.position = _startPosition;
        transform.eulerAngles = _startUpEulerAngles;

        collider.material.dynamicFriction = 0.0f;

        rigidbody.drag = 0.0f;
        rigidbody.isKinematic = true;
        rigidbody.Sleep();

        if (_fx.isPlaying)
        {
            _fx.enableEmission = false;

            _fx.Stop();
        }

        StopAllCoroutines();
    }

    /// <summary>
    /// When the player enters the trigger area, it triggers the event that the OnRollingBallEnable subscribes.
    /// </summary>
    /// <param name="isEnable"></param>
    void RollingBallEnable(bool isEnable)
    {
        _isEnable = isEnable;

        if (_isEnable)
        {
            rigidbody.isKinematic = false; // Turn off "Kinematic" mode so we can drive the ball to move again.
            rigidbody.WakeUp();

            if (!_fx.isPlaying)
            {
                _fx.enableEmission = true;

                _fx.Play();
            }

            StartCoroutine(PlaySFX(timeOffset));

            Vector3 forceToAdd = Vector3.right * -startUpSpeed + Vector3.up * -_yForce;
            rigidbody.AddForce(forceToAdd, ForceMode.Impulse);
        }
        else
        {
            if (_fx.isPlaying)
            {
                _fx.enableEmission = false;

                _fx.Stop();
            }
            
            rigidbody.isKinematic = true; // Turn on "Kinematic" mode so the ball stops moving.
            rigidbody.Sleep();

            StopAllCoroutines();

            StartCoroutine(StopSFX(1.0f));
        }
    }

    /// <summary>
    /// We can subscribe this method into the "RollingBallEnable". Here is almorst the same as above, check it for more details.
    /// </summary>
    /// <param name="isVisible"></param>
    void VisibleByCamera(bool isVisible)
    {
        if (_isEnable && !isVisible)
        {
            _isEnable = false;

            rigidbody.Sleep();

            StartCoroutine(StopSFX(1.0f));
        }
    }

    #endregion
}
