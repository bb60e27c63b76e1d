using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// This Class detect the player when it enters the collider.
///  Collider and TrapStarterMesh is needed.
/// </summary>

public class TrapStarter : MonoBehaviour 
{
    #region Fields

    public Transform trapStarterMesh;

    public bool useVisualTrigger = true;

    private bool _hasTouched;

    private float _moveDownRange = 0.4f; // How long does the trapStarterMesh move downs.

    private Vector3[] _meshStartPosition; // The position on trapStarterMesh when it begins.

    private Transform[] _sortedTransform;

    #endregion

    #region Events

    /// <summary>
    /// Wait for subscription to notify some classes when player enters the collider.
    /// </summary>
    public event Action OnPlayerEnter;

    #endregion

    #region Methods

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        if (useVisualTrigger)
        {
            _sortedTransform = trapStarterMesh.GetChildsByName();

            _meshStartPosition = new Vector3[_sortedTransform.Length];

            for (int i = 0; i < trapStarterMesh.childCount; i++)
            {
                _meshStartPosition[i] = _sortedTransform[i].position;
            }
        }      
    }

    /// <summary>
    /// OnEnable is called when the object becomes enabled and active.
    /// </summary>
    void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }

    /// <summary>
    /// OnDisable is called when the behaviour becomes disabled or inactive.
    /// </summary>
    void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }

    /// <summary>
    /// OnTriggerEnter is called when the Collider other enters the trigger.
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") && !_hasTouched)
        {
            _hasTouched = true;

            if (OnPlayerEnter != null)
            {
                OnPlayerEnter();
            }

            if (useVisualTrigger)
            {
                PlayerEnter();
            }        
        }   
    }

    /// <summary>
    /// Start coroutine to move the trapStarterMesh. 
    /// </summary>
    void PlayerEnter()
    {
        foreach (Transform _trapStarterMesh in trapStarterMesh)
        {
            StartCoroutine(MoveDown(_trapStarterMesh));
        }
    }

    /// <summary>
    /// This method uses coroutine to move the trap starter mesh down 
    /// so when player enter this area, the trap behind can trigger.
    /// </summary>
    /// <param name="meshTransform"></param>
    /// <returns></returns>
    IEnumerator MoveDown(Transform meshTransform)
    {
        float _t = 0;
        float _speed = 4;

        Vector3 _movePosition = meshTransform.localPosition;

        while (_t < _moveDownRange)
        {
            _t += Time.deltaTime * _speed;
            _movePosition.y = -_t;
            meshTransform.localPosition = _movePosition;
            yield return null;
        }
    }
    
    /// <summary>
    /// When the player dies, the various flags in this class should be reset.
    /// </summary>
    void Reset()
    {
        if (useVisualTrigger)
        {
            for (int i = 0; i < trapStarterMesh.childCount; i++)
            {
                _sortedTransform[i].position = _meshStartPosition[i];
            }
        }
       
        _hasTouched = false;
    }

    #endregion
}
