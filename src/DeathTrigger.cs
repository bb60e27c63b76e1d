using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The DeathTrigger class is attached to the hazeard objects that can trigger the player's death, 
/// so that we can convey the final movement from the player death, control the death audio, and so on.
/// </summary>

public class DeathTrigger : MonoBehaviour 
{
    #region Delegate

    private delegate void DeathTypeDelegate();

    #endregion

    #region Fields

    public PlayerState _playerState;

    private DeathTypeDelegate _deathTypeDelegate;

    public static DeathTrigger instances;

    public DeathType deathType = DeathType.Normal;

    public float finalXSpeed; // The final movement's x velocity of hitting a hazard.
    public float finalYSpeed; // The final movement's y velocity of hitting a hazard.

    private float _dieByFireFinalXSpeed = 5;
    private float _dieByFireFinalYSpeed = 3;

    public bool risePrivateEvent; // For some hazards we don't want to conduct the uniform processing.

    private bool _isPlayerDead; // A Player can only dead once at a time, so we need this flag to track it.

    private AudioClip _deathSFX; // Represents an audio clip that is played on the player's death.

    #endregion

    #region Enum

    /// <summary>
    /// Here are all the ways the player can die.
    /// </summary>
    public enum DeathType
    {
        Normal,
        FallDown,
        DieByFire,
        FallInLava,

    }

    #endregion

    #region Events

    /// <summary>
    /// For the uniform processing on the player's death.
    /// </summary>
    public static event Action OnPlayerIsDead;

    /// <summary>
    /// A custom event that passes final movements(x&y speed) to the PlayerState class so that we can control the movement on the player's death.
    /// Here are the final movements
    /// </summary>
    public static event Action<float, float> PlayerFinalMovement;

    /// <summary>
    /// If the player died because of a "Normal" death type, we need this event to notify AnimationController that plays the death animation.
    /// Check AnimationController class for more details.
    /// </summary>
    public static event Action OnNormalDeath;

    /// <summary>
    /// Similar to the "OnNormalDeath" and to notify AnimationController that the player falls down to the nearest checkpoint.
    /// </summary>
    public static event Action OnFallDown;

    /// <summary>
    /// As same as above.
    /// </summary>
    public static event Action OnFallInLava;

    /// <summary>
    /// As same as above.
    /// </summary>
    public static event Action OnDieByFire;

    /// <summary>
    /// The private death event for some hazards.
    /// </summary>
    public event Action OnPlayerIsDeadPrivate;

    #endregion

    #region Methods

    /// <summary>
    /// Do some initialization.
    /// </summary>
    void Awake()
    {
        _playerState = new PlayerState();
        instances = this;

        switch (deathType)
        {
            case DeathType.Normal:
                _deathSFX = Resources.Load("SFX/punch") as AudioClip;
                break;
            case DeathType.FallDown:
                _deathSFX = Resources.Load("SFX/fallDown") as AudioClip;
                break;
            case DeathType.FallInLava:
                _deathSFX = Resources.Load("SFX/dieLava") as AudioClip;
                break;
            case DeathType.DieByFire:
                _deathSFX = Resources.Load("SFX/dieFire") as AudioClip;
                break;
        }
    }

    /// <summary>
    /// Add a delegate at runtime.
    /// </summary>
    void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;

        switch (deathType)
        {
            case DeathType.Normal:
                _deathTypeDelegate += Normal;
                break;
            case DeathType.FallDown:
                _deathTypeDelegate += FallDown;
                break;
            case DeathType.DieByFire:
                _deathTypeDelegate += DieByFire;
                break;
            case DeathType.FallInLava:
                _deathTypeDelegate += FallInLava;
                break;
        }
    }

    /// <summary>
    /// Remove the delegate at runtime.
    /// </summary>
    void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;

        switch (deathType)
        {
            case DeathType.Normal:
                _deathTypeDelegate -= Normal;
                break;
            case DeathType.FallDown:
                _deathTypeDelegate -= FallDown;
                break;
            case DeathType.DieByFire:
                _deathTypeDelegate -= DieByFire;
                break;
            case DeathType.FallInLava:
                _deathTypeDelegate -= FallInLava;
                break;
        }
    }

    /// <summary>
    /// Called when other objects entering the collider - "fatalZone".
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        Dead(col.gameObject);

        // The following code is quite annoying. We just use the parent name(the GameObject this trigger attached to) to decide which event should be called.
        // That is, when the player dies by the parent GameObject trigger, we record the death in the statistics with the parent GameObject name.
        if (col.gameObject.CompareTag("Player") && gameObject.transform.parent != null && gameObject.transform.parent.transform.parent != null && gameObject.transform.parent.transform.parent.transform.parent != null) // Some of parent objects don't have the transform parent.
        {
            ParentEventFilter(gameObject.transform.parent.name);
            GrandpaEventFilter(gameObject.transform.parent.transform.parent.name);
            GreatGrandpaEventFilter(gameObject.transform.parent.transform.parent.transform.parent.name);  
        }

        // The same process as above, we just use the self-name of the GameObject this trigger attached to on deciding what event should be called.
        if (col.gameObject.CompareTag("Player")) // If a child GameObject also has a trigger and a player entering its field, this if case should be check i.e. in this scene. 
        {
            SelfEventFilter(gameObject.name);
        }               
    }

    /// <summary>
    /// Same as above.
    /// </summary>
    /// <param name="col"></param>
    void OnCollisionEnter(Collision col) 
    {
    }

    /// <summary>
    /// This method is used to determine whether the player is dead.
    /// </summary>
    /// <param name="player"></param>
    void Dead(GameObject player)
    {
        if (!_isPlayerDead && player.CompareTag("Player") && !player.GetComponent<PlayerState>().isDead) // Check if the player is dead.
        {
            _isPlayerDead = true;
            
            // Trigger the uniform event OnPlayerIsDead.
            if (OnPlayerIsDead != null)
            {
                OnPlayerIsDead();
            }

            if (risePrivateEvent && OnPlayerIsDeadPrivate != null)
            {
                OnPlayerIsDeadPrivate();
            }

            _deathTypeDelegate();

            AudioManager.Instance.PlaySFX(_deathSFX, SoundType.SFX, 1.0f, 1.0f, true);
        }
    }

    /// <summary>
    /// Reset the _isPlayerDead flag.
    /// </summary>
    void Reset()
    {
        StartCoroutine("ResetState");
    }

    IEnumerator ResetState() // We must wait for one frame or more to proceed, otherwise it triggers the death twice in some extent.
    {
        yield return null;
        _isPlayerDead = false;
    }

    /// <summary>
    /// If the player died because of a "Normal" death type, then this method will be called.
    /// It calls the OnNormalDeath event if it has any subscribers and notifies the PlayerState class with the final movements.
    /// </summary>
    void Normal()
    {
        // OnNormalDeath will be triggered in AnimationController class.
        if (OnNormalDeath != null)
        {
            OnNormalDeath();
        }

        if (PlayerFinalMovement != null)
        {
            PlayerFinalMovement(finalXSpeed, finalYSpeed);
        }
    }
    
    /// <summary>
    /// AS same as above.
    /// </summary>
    void FallDown()
    {
        // Statistics the record!
        UnityHelper.Unity_EventStatistics("摔死的次数");

        if (OnFallDown != null)
        {
            OnFallDown();
        }
    }

    /// <summary>
    /// AS same as above.
    /// </summary>
    void FallInLava()
    {
        // Statistics the record!
        UnityHelper.Unity_EventStatistics("掉入岩浆死亡的次数");

        if (OnFallInLava != null)
        {
            OnFallInLava();
        }
    }

    /// <summary>
    /// AS same as above.
    /// </summary>
    void DieByFire()
    {
        // Statistics the record!
        UnityHelper.Unity_EventStatistics("被火喷死的次数");

        if (OnDieByFire != null)
        {
            OnDieByFire();
        }

        if (PlayerFinalMovement != null)
        {
            PlayerFinalMovement(_dieByFireFinalXSpeed, _dieByFireFinalYSpeed);
        }
    }

    /// <summary>
    /// The child trigger event filter - we record different statistics events depending on the hazard.
    /// </summary>
    /// <param name="name"></param>
    void SelfEventFilter(string name)
    {
        if (name == "BossProjectile" || name == "Boss_3_Projectile" || name == "PufferFish_World_2" ||
            name == "PufferFish_World_3" || name == "PufferFish_World_4" || name == "Boss_1" && !_playerState.isDead)
        {

            // Statistics the record!
            UnityHelper.Unity_EventStatistics("碰到“" + name + "”的死亡次数");
        }
    }

    /// <summary>
    /// The parent trigger event filter, similar as above.
    /// </summary>
    /// <param name="name"></param>
    void ParentEventFilter(string name)
    {
        if (name == "WallBugStatic_World_2" || name == "WallBugStatic_World_3" || name == "WallBugStatic_World_4" ||
            name == "WallBugJumpSingle_World_2" || name == "WallBugJumpSingle_World_3" || name == "WallBugJumpSingle_World_4" ||
            name == "WalkingMine_World_2" || name == "WalkingMine_World_3" || name == "BlackSmoke_X1" ||
            name == "BlackSmoke_X2.5" || name == "BlackSmoke_X5" || name == "UnderWaterCreature" && !_playerState.isDead)
        {
            // Statistics the record!
            UnityHelper.Unity_EventStatistics("碰到“" + name + "”的死亡次数");   
        }  
    }

    /// <summary>
    /// The grandpa trigger event filter, similar as above.
    /// </summary>
    /// <param name="name"></param>
    void GrandpaEventFilter(string name)
    {
        if (name == "AngryBird_World_1" || name == "AngryBird_World_2" || name == "SpiderBig_World_1" || name == "SpiderBig_World_2" ||
            name == "SpiderBig_World_3" || name == "FlyingMine_World_2" || name == "FlyingMine_World_3" || name == "WallBugJumpLoop_World_2" ||
            name == "WallBugJumpLoop_World_3" || name == "WallBugJumpLoop_World_4" || name == "Crab" || name == "Crab_1" || name == "Crab_2" || 
            name == "Crab_3" || name == "Crab_4" || name == "Crab_01" || name == "Crab_02" || name == "Crab_03" || name == "Crab_04" || name == "Crab_05" ||
            name == "WallBugJumpLoop_World_3_1" || name == "WallBugJumpLoop_World_3_2" || name == "WallBugJumpLoop_World_3_3" || name == "WallBugJumpLoop_World_3_4" ||
            name == "Boss_4_Projectile" && !_playerState.isDead)
        {

            // Statistics the record!
            UnityHelper.Unity_EventStatistics("碰到“" + name + "”的死亡次数");
        }    
    }

    /// <summary>
    /// The grandpa's root father trigger event filter, similar as above.
    /// </summary>
    /// <param name="name"></param>
    void GreatGrandpaEventFilter(string name)
    {
        if (name == "FlyingInACircle_World_2" || name == "FlyingInACircle_World_3" && !_playerState.isDead)
        {
            // Statistics the record!
            UnityHelper.Unity_EventStatistics("碰到“" + name + "”的死亡次数"); 
        }
    }

    #endregion
}
