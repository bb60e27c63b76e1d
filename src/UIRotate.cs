/*
 * Spins this object about its Z axis at speed degrees per second; multiplying by frame time keeps
 * the rate the same at any frame rate.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour
{
    public float speed = 10f;
    Transform trans;
    void Start()
    {
        trans = GetComponent<Transform>();
    }

    void Update()
    {
        trans.Rotate(new Vector3(0,0, Time.deltaTime * speed));
    }
}
