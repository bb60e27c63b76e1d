/*
 * Plays a screen-wipe transition. Start caches maskObj and the screen width, then Mask scales and
 * spins maskObj along curve over about one second of frames. With rotateDirection set, the curve
 * plays from 1 to 0, GameOut fires outside the MainMenu, Intro and TheEnd scenes, and the canvas
 * is destroyed. Otherwise it plays from 0 to 1. OnFinishMask fires at the end in both cases.
 */
using System;
using System.Collections;
using UnityEngine;

public class MaskCanvas : BaseDialog
{
    #region - package used -

    public AnimationCurve curve;
    public GameObject maskObj;
	public bool rotateDirection = false;
	
	private Transform trans;
    private float creeenWidth;

    private IEnumerator Mask()
    {
		if(rotateDirection)
		{
			for (float i = 1f; i > 0; i -= Time.deltaTime)
			{
				CurveChange(i, creeenWidth + 100f);
				yield return 0;
			}

            if (GameOut != null)
                if(Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "Intro" && Application.loadedLevelName != "TheEnd")
                GameOut();

			Destroy(this.gameObject);

		}
		else
		{
			for (float i = 0f; i <= 1f; i+= Time.deltaTime)
			{
				CurveChange(i, creeenWidth + 200f);
				yield return 0;
			}
		}
		
		if (OnFinishMask != null)
            OnFinishMask();
    }
	
    #endregion

    #region - package that not used -

    void Start()
    {
        trans = maskObj.transform;
        creeenWidth = Screen.width;
        StartCoroutine(Mask());
    }

    private void CurveChange(float i, float size)
    {
        float value = curve.Evaluate(i);
        // Scale is the curve value times the screen width plus padding, and the rotation makes one
        // full turn over the run.
        trans.localScale = new Vector3(value, value, value) * size;
        trans.localEulerAngles = new Vector3(0, 0, i * 360);
    }

    #endregion

    #region - event -

    public static event System.Action OnFinishMask;
    public static event System.Action GameOut;

    #endregion
}
