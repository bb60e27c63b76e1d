/*
 * Shape wipe between two cameras (WipeManager): a shape carrying the given mesh, in front of cam1,
 * grows from nothing (Grow) or shrinks to nothing (Shrink) over the time along the curve while it
 * turns by rotate degrees; then cam1 is switched off and cam2 on. The mesh covers the view at
 * scale 1. The coroutine runs on the caller.
 */
using System.Collections;
using UnityEngine;

public class ScreenWipe
{
	public enum ZoomType { Grow, Shrink }

	public static readonly ScreenWipe use = new ScreenWipe();

	public IEnumerator ShapeWipe(Camera cam1, Camera cam2, float time, ZoomType zoom, Mesh mesh, float rotate, AnimationCurve curve)
	{
		GameObject shape = new GameObject("WipeShape");
		shape.AddComponent<MeshFilter>().sharedMesh = mesh;
		shape.AddComponent<MeshRenderer>();
		Transform shapeTransform = shape.transform;
		shapeTransform.parent = cam1.transform;
		shapeTransform.localPosition = Vector3.forward;

		for (float t = 0f; t < 1f; t += Time.deltaTime / time)
		{
			float scale = curve.Evaluate(zoom == ZoomType.Grow ? t : 1f - t);
			shapeTransform.localScale = new Vector3(scale, scale, scale);
			shapeTransform.localEulerAngles = new Vector3(0f, 0f, rotate * t);
			yield return null;
		}

		Object.Destroy(shape);
		cam1.enabled = false;
		cam2.enabled = true;
	}
}
