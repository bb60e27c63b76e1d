/*
 * At end of level, moves the camera's local X/Y around a circle and leaves Z as it is. Two
 * coroutines start together after a one second wait. FloatMult grows the radius from 0 to 1 while
 * FloatCamera reads it every frame, so the motion eases in.
 */
using UnityEngine;
using System.Collections;

public class CameraFloat : MonoBehaviour
{
    #region Constants

    #endregion

    #region Events

    #endregion

    #region Private Fields

    private Transform _transform;
	private bool _canFloat = false;
	private float _yPos;
	private float _xPos;
	private float _floatMult;
	private float _time;
	private float _waitTime = 1f;

    #endregion

    #region Unity Behaviors

    private void Awake()
    {
        _transform = transform;
    }

	private void OnEnable()
	{
		EndOfLevelTrigger.OnEndOfLevel += FloatCam;
	}

	private void OnDisable()
	{
		EndOfLevelTrigger.OnEndOfLevel -= FloatCam;
	}


	private void FloatCam()
	{
		_canFloat = true;
		_time = Time.time;
		StartCoroutine("FloatCamera");
		StartCoroutine(FloatMult(3.5f));
	}

	private IEnumerator FloatCamera()
	{
		yield return new WaitForSeconds(_waitTime);

		while (_canFloat)
		{
			// Elapsed time is halved, so one full circle takes about 12.6 s. _time is stamped
			// before the wait, so the angle begins near 0.5 rad.
			_yPos = Mathf.Sin((Time.time-_time)/2f) * _floatMult;
			_xPos = Mathf.Cos((Time.time-_time)/2f) * _floatMult;
			_transform.localPosition = new Vector3(_xPos, _yPos, _transform.localPosition.z);
			yield return null;
		}

	}
	private IEnumerator FloatMult(float duration)
	{
		float _t = 0.0f;
		yield return new WaitForSeconds(_waitTime);

		while(_t < 1f)
		{
			// With a duration of 3.5, each frame adds deltaTime/3.5, so the radius reaches 1 after
			// about 3.5 s. The last step can overshoot slightly.
			_t += Time.deltaTime * (1f/duration);
			_floatMult = _t;
			yield return null;
		}
	}

    #endregion

    #region Methods

    #endregion
}
