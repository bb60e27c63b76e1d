/*
 * Plays this object's ParticleSystem when TheEndAnimationEvents raises its static OnDestroyFX
 * event; it subscribes only while enabled.
 */
using UnityEngine;

public class TheEndSceneCageDestroy : MonoBehaviour
{

    /// <summary>
    /// Cache Variables.
    /// </summary>
    //------------------------------------------------------//
    ParticleSystem _particle;
    //------------------------------------------------------//

    //------------------------------------------------------//
    void Awake() {
        // Requires a ParticleSystem on this same object.
        _particle = GetComponent<ParticleSystem>();
    }

    void OnEnable() {
        TheEndAnimationEvents.OnDestroyFX += DestroyFX;
    }

    void OnDisable() {
        // The event is static, so unsubscribing stops it from calling into this component after it
        // is disabled or destroyed.
        TheEndAnimationEvents.OnDestroyFX -= DestroyFX;
    }
    //---------------------------------------------------------------------//
    private void DestroyFX() {
        _particle.Play();
    }
}
