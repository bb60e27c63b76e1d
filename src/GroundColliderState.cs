/*
 * Marks the toppling body of a TopplePlatform (the object that holds its ground collider and
 * the "_Mesh" child); TopplePlatform finds it among its parent's children.
 */
using UnityEngine;

public class GroundColliderState : MonoBehaviour
{
}
