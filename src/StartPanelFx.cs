/*
 * Spawns one confetti particle instance at each transform that GetChildsByName returns for this
 * object, and plays all of them whenever UnityHelper.OnBuyCharacterSuccess is raised while the
 * component is enabled.
 */
using UnityEngine;

public class StartPanelFx : MonoBehaviour {


    /********************************
        Editor Configuration.
    **************************************/
    //-----------------------------------//
    public GameObject _confetti;
    //-----------------------------------//



    /*********************************
        Cache Variables
    **************************************/
    //-----------------------------------//
    private GameObject[] _particleOBject;
    private ParticleSystem[] _particleFX; // all particle children

    private float _yOffsetFromPlatform = 18f;
    //-----------------------------------//

    //---------------------------------------------------------------------//
    void Awake() {
        // One slot per child of this object; the loop below needs GetChildsByName to return at
        // least that many transforms.
        _particleOBject = new GameObject[transform.childCount];
        _particleFX = new ParticleSystem[transform.childCount];

        Transform[] _particlesPositionParent = GetChildExtension.GetChildsByName(transform);

        for ( int _i = 0 ; _i < transform.childCount ; _i++ ) {

            // Each child gets its own copy of the confetti prefab.
            _particleOBject[_i] = Instantiate(_confetti) as GameObject;
            _particleOBject[_i].transform.parent = _particlesPositionParent[_i];

            // Zeroing the local position after parenting places the effect exactly at its anchor
            // transform.
            _particleOBject[_i].transform.localPosition = Vector3.zero;

            // Requires a ParticleSystem on the prefab's root object.
            _particleFX[_i] = _particleOBject[_i].GetComponent<ParticleSystem>();
        }
    }

    /// <summary>
    /// Event Functions.
    /// </summary>
    //------------------------------------------------------//
    void OnEnable() {
        // The handler is added while enabled and removed in OnDisable, so a purchase only shows
        // confetti while this panel is active.
        UnityHelper.OnBuyCharacterSuccess += PlayFX;

    }

    void OnDisable() {
        UnityHelper.OnBuyCharacterSuccess -= PlayFX;
    }

    //------------------------------------------------------//


    /// <summary>
    /// Custom Functions.
    /// </summary>
    //------------------------------------------------------//
    private void PlayFX() {
        for( int i = 0 ; i < _particleFX.Length ; i++) {
            // Plays every spawned effect at once.
            _particleFX[i].Play();
        }

    }

    //------------------------------------------------------//

}//End of Class StartPanelFx
