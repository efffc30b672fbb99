/*
 * Drives a character's Unity Animator from gameplay calls. Callers push velocity, aiming, look,
 * weapon changes, attacks, grenade actions, healing, reloading and death, and these methods mostly
 * store flags and targets. Update then turns that state into animator parameters and layer weights
 * every frame. Start caches the parameter hashes and layer indices that the other methods pass to
 * the animator, so those calls should come after Start. Weapon change, reloading, healing and
 * grenade aim each own a fade value that Update moves linearly toward 1 or 0, blending the
 * matching layer in or out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Design.Model.Enums;

public class CharacterAnimationController : MonoBehaviour
{
    /// <summary>
    /// Its yaw is removed from the world-space velocity in Update, which makes VelocityX and
    /// VelocityZ relative to this transform. Start falls back to this object's transform when it is
    /// unset.
    /// </summary>
    [SerializeField]
    private Transform _root;
    /// <summary>
    /// A local velocity shorter than this is zeroed, so leftover smoothing drift reads as standing
    /// still.
    /// </summary>
    [SerializeField]
    private float _idleDelta = 0.01f;
    /// <summary>
    /// Each fade moves by deltaTime / transition per frame. With 0.2, a full 0→1 blend takes 0.2 s.
    /// </summary>
    [SerializeField]
    private float _weaponChangeTransitionTime = 0.2f;
    [SerializeField]
    private float _reloadingTransitionTime = 0.25f;
    [SerializeField]
    private float _healingTransitionTime = 0.25f;
    [SerializeField]
    private float _grenadeAimTransitionTime = 0.2f;

    public enum DamageDirection
    {
        Unknown = 0,
        FromFront = 1,
        FromBack = 2,
        FromLeft = 3,
        FromRight = 4,
    }

    /// <summary>
    /// Maps a weapon animation type to the integer written to the animator's WeaponType parameter.
    /// None has no entry, which is why ChangeWeapon checks for it before the lookup, since a
    /// missing key would throw.
    /// </summary>
    private Dictionary<WeaponAnimationType, int> _animationWeaponTypeIndex = new Dictionary<WeaponAnimationType, int>
    {
        {WeaponAnimationType.OneHandedRange, 1 },
        {WeaponAnimationType.TwoHandedMelee, 0 },
        {WeaponAnimationType.TwoHandedRange, 2 },
        {WeaponAnimationType.Binoculars, 3 },
    };

    /// <summary>
    /// Attack reads this field, while the grenade methods read currentWeaponType. ChangeWeapon sets
    /// both to the same value.
    /// </summary>
    private WeaponAnimationType _curWeaponType;

    private bool _aiming;
    /// <summary>
    /// Seconds of forced aiming left. Attack sets it to 1.75 and Update subtracts deltaTime, so
    /// IsAimed stays true for 1.75 s after an attack.
    /// </summary>
    private float _forceAim;
    private Vector3 _velocity;
    private Vector3 _velocityTransformed;
    /// <summary>
    /// _velocityPrev is the last value given to SetVelocity and acts as the target. _velocityCur is
    /// the smoothed value Update eases toward it.
    /// </summary>
    private Vector2 _velocityPrev;
    private Vector2 _velocityCur;
    private Animator _animator;    

    /// <summary>
    /// _look is the value sent to the Look parameter. _lookTo is the target Update eases it toward,
    /// set from turn direction in SetVelocity.
    /// </summary>
    private float _look;
    private float _lookTo;

    private int _changeWeaponHash;
    private int _onDeathHash;
    private int _aimingHash;
    private int _velocityXHash;
    private int _velocityZHash;
    private int _lookHash;
    private int _rotationHash;
    private int _deathDirectionHash;
    private int _weaponTypeHash;
    private int _shootMHash;
    private int _shootPHash;
    private int _shootHHash;
    private int _shootBHash;
    private int _grenadeThrowB;
    private int _grenadeThrowP;
    private int _grenadeThrowM;
    private int _grenadeThrowH;
    private int _grenadeAimB;
    private int _grenadeAimP;
    private int _grenadeAimM;
    private int _grenadeAimH;
    private int _meleeAttackSpeedMultiplierHash;

    /// <summary>
    /// GetLayerIndex returns -1 for a layer name the controller lacks.
    /// </summary>
    private int _layerIndexAttack;
    private int _layerIndexHealing;
    private int _layerIndexWeaponChange;
    private int _layerIndexReloading;
    private int _layerIndexLook;
    private int _layerIndexLeftHand;

    private bool _isWeaponChange;
    private float _weaponChangeFade;
    /// <summary>
    /// Seconds until the weapon-change layer starts fading out. It goes negative once the change is
    /// over.
    /// </summary>
    private float _weaponChangeTime;

    private bool _isReloading;
    private float _reloadingFade;

    private bool _isHealing;
    private float _healingFade;

    private bool _isGrenadeAim;
    private float _grenadeAimFade;
    private bool _isGrenadeThrow;

    /// <summary>
    /// Fetches the Animator on first use and caches it, so calls made before Start still find it.
    /// </summary>
    private Animator Animator
    {
        get
        {
            if (_animator == null)
            {
                _animator = GetComponent<Animator>();
            }

            return _animator;
        }
    }

    private WeaponAnimationType currentWeaponType;

    void Start()
    {
        if (_root == null)
        {
            _root = transform;
        }

        _changeWeaponHash = Animator.StringToHash("ChangeWeapon");
        _onDeathHash = Animator.StringToHash("OnDeath");
        _aimingHash = Animator.StringToHash("Aiming");
        _velocityXHash = Animator.StringToHash("VelocityX");
        _velocityZHash = Animator.StringToHash("VelocityZ");
        _lookHash = Animator.StringToHash("Look");
        _rotationHash = Animator.StringToHash("Rotation");
        _deathDirectionHash = Animator.StringToHash("DeathDirection");
        _weaponTypeHash = Animator.StringToHash("WeaponType");
        _shootMHash = Animator.StringToHash("Shoot M");
        _shootPHash = Animator.StringToHash("Shoot P");
        _shootHHash = Animator.StringToHash("Shoot H");
        _shootBHash = Animator.StringToHash("Shoot B");
        _grenadeThrowB = Animator.StringToHash("GrenadeThrow B");
        _grenadeThrowP = Animator.StringToHash("GrenadeThrow P");
        _grenadeThrowM = Animator.StringToHash("GrenadeThrow M");
        _grenadeThrowH = Animator.StringToHash("GrenadeThrow H");
        _grenadeAimB = Animator.StringToHash("GrenadeAim B");
        _grenadeAimP = Animator.StringToHash("GrenadeAim P");
        _grenadeAimM = Animator.StringToHash("GrenadeAim M");
        _grenadeAimH = Animator.StringToHash("GrenadeAim H");
        _meleeAttackSpeedMultiplierHash = Animator.StringToHash("MeleeAttackSpeedMultiplier");

        _layerIndexAttack = Animator.GetLayerIndex("Attack");
        _layerIndexHealing = Animator.GetLayerIndex("Healing");
        _layerIndexWeaponChange = Animator.GetLayerIndex("WeaponChanging");
        _layerIndexReloading = Animator.GetLayerIndex("Reloading");
        _layerIndexLook = Animator.GetLayerIndex("Look");
        _layerIndexLeftHand = Animator.GetLayerIndex("LeftHand");

        // With time 0 the countdown starts at minus the transition time. The first Update
        // therefore clears the change flag before any fade-in, and the layer stays at 0.
        ChangeWeapon(_curWeaponType, 0);
    }

    /// <summary>
    /// While not aimed, the sign of the 2D cross product of the old and new velocity gives the turn
    /// direction, and the angle in degrees is clamped to -1..1. For example, prev (0,1) to new
    /// (1,1) gives cross -1, sign +1, angle 45, so _lookTo is 1. Any turn of one degree or more
    /// saturates, and straight motion gives 0.
    /// </summary>
    public void SetVelocity(Vector2 velocity)
    {
        if (!IsAimed())
        {
            var sign = -Mathf.Sign(_velocityPrev.x * velocity.y - _velocityPrev.y * velocity.x);
            _lookTo = Mathf.Clamp(Vector2.Angle(_velocityPrev, velocity) * sign, -1, 1);
        }
        _velocityPrev = velocity;
    }

    public void SetAiming(bool aimed)
    {
        _aiming = aimed;
    }

    /// <summary>
    /// Here time is the whole change duration. The layer fades in over the transition time, holds,
    /// and starts fading out at time minus the transition. For example, time 1.0 with a transition
    /// of 0.2 means fade in by 0.2 s, hold, fade out from 0.8 s to 1.0 s. It also cancels any
    /// aiming forced by Attack. With None, the stored types still change but the animator is not
    /// told.
    /// </summary>
    public void ChangeWeapon(WeaponAnimationType weaponType, float time)
    {
        currentWeaponType = weaponType;
        _forceAim = 0;
        _isWeaponChange = true;
        _weaponChangeTime = time - _weaponChangeTransitionTime;

        _curWeaponType = weaponType;

        if (weaponType != WeaponAnimationType.None)
        {
            Animator.SetInteger(_weaponTypeHash, _animationWeaponTypeIndex[weaponType]);
            Animator.SetTrigger(_changeWeaponHash);
        }
        else
        {
            Debug.Log("Error weapon animation type is None");
        }
    }

    /// <summary>
    /// Sets the flag that makes Update fade the LeftHand layer in, then plays the aim state for the
    /// current weapon on that layer. For a type with no branch, only the flag is set.
    /// </summary>
    public void GrenadeSetAim()
    {
        _isGrenadeAim = true;

        if (currentWeaponType == WeaponAnimationType.Binoculars)
        {
            Animator.Play(_grenadeAimB, _layerIndexLeftHand);
        }
        else if (currentWeaponType == WeaponAnimationType.TwoHandedMelee)
        {
            Animator.Play(_grenadeAimM, _layerIndexLeftHand);
        }
        else if (currentWeaponType == WeaponAnimationType.OneHandedRange)
        {
            Animator.Play(_grenadeAimP, _layerIndexLeftHand);
        }
        else if (currentWeaponType == WeaponAnimationType.TwoHandedRange)
        {
            Animator.Play(_grenadeAimH, _layerIndexLeftHand);
        }
    }

    /// <summary>
    /// While a throw is running the cancel is ignored, which keeps the left-hand layer weighted
    /// until GrenadeThrowEnd.
    /// </summary>
    public void GrenadeCancelAim()
    {
        if (!_isGrenadeThrow)
        {
            _isGrenadeAim = false;
        }
    }

    /// <summary>
    /// Calls GrenadeSetAim first so the aim flag and fade are active, then replaces the aim state
    /// with the throw state on the same layer. _isGrenadeThrow then blocks GrenadeCancelAim until
    /// GrenadeThrowEnd.
    /// </summary>
    public void GrenadeThrow()
    {
        GrenadeSetAim();

        if (currentWeaponType == WeaponAnimationType.Binoculars)
        {
            Animator.Play(_grenadeThrowB, _layerIndexLeftHand);
        }
        else if (currentWeaponType == WeaponAnimationType.TwoHandedMelee)
        {
            Animator.Play(_grenadeThrowM, _layerIndexLeftHand);
        }
        else if (currentWeaponType == WeaponAnimationType.OneHandedRange)
        {
            Animator.Play(_grenadeThrowP, _layerIndexLeftHand);
        }
        else if (currentWeaponType == WeaponAnimationType.TwoHandedRange)
        {
            Animator.Play(_grenadeThrowH, _layerIndexLeftHand);
        }

        _isGrenadeThrow = true;
    }

    public void GrenadeThrowEnd()
    {
        _isGrenadeThrow = false;
        GrenadeCancelAim();
    }

    /// <summary>
    /// Here time is the wanted attack duration, and only melee uses it: the speed multiplier is
    /// 0.733 / time. The default time gives 1.0, and 0.3665 gives 2.0, twice as fast. Ranged and
    /// binocular states play at their own speed.
    /// </summary>
    public void Attack(float time = 0.733f)
    {
        _forceAim = 1.75f;
        Animator.SetLayerWeight(_layerIndexAttack, 1.0f);

        if (_curWeaponType == WeaponAnimationType.TwoHandedMelee)
        {
            float speedMultiplier = 0.733f / time;
            Animator.SetFloat(_meleeAttackSpeedMultiplierHash, speedMultiplier);
            Animator.Play(_shootMHash, _layerIndexAttack);
        }
        else if (_curWeaponType == WeaponAnimationType.OneHandedRange)
        {
            Animator.Play(_shootPHash, _layerIndexAttack);
        }
        else if (_curWeaponType == WeaponAnimationType.TwoHandedRange)
        {
            Animator.Play(_shootHHash, _layerIndexAttack);
        }
        else if (_curWeaponType == WeaponAnimationType.Binoculars)
        {
            Animator.Play(_shootBHash, _layerIndexAttack);
        }
    }

    /// <summary>
    /// Stopping reloading and healing lets their layers fade out. The integer Random.Range excludes
    /// its upper bound, so the death direction is 1 to 5.
    /// </summary>
    public void Death()
    {
        StopReloading();
        StopHealing();
        Animator.SetInteger(_deathDirectionHash, UnityEngine.Random.Range(1, 6));
        Animator.SetTrigger(_onDeathHash);
    }

    public void StartHealing()
    {
        _isHealing = true;
    }

    public void StopHealing()
    {
        _isHealing = false;
    }

    public void StartReloading()
    {
        _isReloading = true;
    }

    public void StopReloading()
    {
        _isReloading = false;
    }

    public void SetLook(float lookValue)
    {
        _look = Mathf.Clamp(lookValue, -1, 1);
    }

    /// <summary>
    /// The grenade term turns true partway through the aim fade-in. With a 0.2 s transition that is
    /// about 0.1 s after GrenadeSetAim.
    /// </summary>
    public bool IsAimed()
    {
        return _aiming || _forceAim > 0 || _grenadeAimFade > 0.5f;
    }

    private Quaternion weaponDirectionRotation;
    private float rotation;
    private float rotationTo;
    GameObject currentWeapon;
    /// <summary>
    /// The parameter named transform hides the component's own, so this.transform refers to the
    /// character. The signed yaw between the two forwards is divided by 180 to give -1..1, so a
    /// weapon turned 90° to the right gives 0.5.
    /// </summary>
    public void SetWeaponDirection(GameObject weapon, Transform transform)
    {
        weaponDirectionRotation = transform.rotation;
        currentWeapon = weapon;

        float angle = Vector3.SignedAngle(this.transform.forward, transform.forward, Vector3.up);
        rotationTo = angle / 180f;
    }

    void Update()
    {
        _forceAim -= Time.deltaTime;

        Animator.SetBool(_aimingHash, IsAimed());

        // The lerp factor is clamped so a long frame snaps to the target instead of overshooting.
        // At 60 fps it closes 0.4 of the gap per frame.
        _velocityCur = Vector2.Lerp(_velocityCur, _velocityPrev, Mathf.Clamp01(Time.deltaTime * 24));
        _velocity = new Vector3(_velocityCur.x, 0, _velocityCur.y);
        // Rotating by minus the root's yaw converts world velocity into root-local axes, so x is
        // sideways and z is forward.
        _velocityTransformed = Quaternion.Euler(0, -_root.rotation.eulerAngles.y, 0) * _velocity;
        if (_velocityTransformed.magnitude < _idleDelta)
        {
            _velocityTransformed = Vector3.zero;
        }
        
        Animator.SetFloat(_velocityXHash, _velocityTransformed.x);
        Animator.SetFloat(_velocityZHash, _velocityTransformed.z);

        Animator.SetFloat(_lookHash, _look);

        // The rotation value eases toward rotationTo, while rotationTo itself decays toward 0. A
        // single SetWeaponDirection call therefore fades out unless it is repeated.
        rotation = Mathf.Lerp(rotation, rotationTo, Time.deltaTime * 12f);
        Animator.SetFloat(_rotationHash, rotation);
        rotationTo = Mathf.Lerp(rotationTo, 0f, Time.deltaTime / 4f);

        if (currentWeapon != null)
        {
            // Each frame the weapon turns a deltaTime fraction of the remaining way toward the
            // stored rotation.
            currentWeapon.transform.rotation = Quaternion.Lerp(currentWeapon.transform.rotation, weaponDirectionRotation, Time.deltaTime);        
        }

        // The Look layer weight comes from the world-space forward component of the smoothed
        // velocity, clamped to 0..1.
        _look = Mathf.Lerp(_look, _lookTo, Time.deltaTime * 4);
        Animator.SetLayerWeight(_layerIndexLook, Mathf.Clamp01(_velocity.z));

        _weaponChangeTime -= Time.deltaTime;

        if (_weaponChangeTime <= 0)
        {
            _isWeaponChange = false;
        }

        // Each fade block steps toward its target and stops once Approximately matches, while
        // Clamp01 keeps it in 0..1. With a 0.25 s transition at 60 fps, a step is about 0.067, so
        // a full fade takes 15 frames.
        if (_isWeaponChange && !Mathf.Approximately(_weaponChangeFade, 1.0f))
        {
            _weaponChangeFade = Mathf.Clamp01(_weaponChangeFade + Time.deltaTime * (1 / _weaponChangeTransitionTime));
        }        
        else if (!_isWeaponChange && !Mathf.Approximately(_weaponChangeFade, 0.0f))
        {
            _weaponChangeFade = Mathf.Clamp01(_weaponChangeFade - Time.deltaTime * (1 / _weaponChangeTransitionTime));
        }

        Animator.SetLayerWeight(_layerIndexWeaponChange, _weaponChangeFade);

        if (_isReloading && !Mathf.Approximately(_reloadingFade, 1.0f))
        {
            _reloadingFade = Mathf.Clamp01(_reloadingFade + Time.deltaTime * (1 / _reloadingTransitionTime));
        }
        else if (!_isReloading && !Mathf.Approximately(_reloadingFade, 0.0f))
        {
            _reloadingFade = Mathf.Clamp01(_reloadingFade - Time.deltaTime * (1 / _reloadingTransitionTime));
        }

        Animator.SetLayerWeight(_layerIndexReloading, _reloadingFade);

        if (_isHealing && !Mathf.Approximately(_healingFade, 1.0f))
        {
            _healingFade = Mathf.Clamp01(_healingFade + Time.deltaTime * (1 / _healingTransitionTime));
        }
        else if (!_isHealing && !Mathf.Approximately(_healingFade, 0.0f))
        {
            _healingFade = Mathf.Clamp01(_healingFade - Time.deltaTime * (1 / _healingTransitionTime));
        }

        Animator.SetLayerWeight(_layerIndexHealing, _healingFade);


        // This fade also feeds IsAimed through its 0.5 threshold.
        if (_isGrenadeAim && !Mathf.Approximately(_grenadeAimFade, 1.0f))
        {
            _grenadeAimFade = Mathf.Clamp01(_grenadeAimFade + Time.deltaTime * (1 / _grenadeAimTransitionTime));
        }
        else if (!_isGrenadeAim && !Mathf.Approximately(_grenadeAimFade, 0.0f))
        {
            _grenadeAimFade = Mathf.Clamp01(_grenadeAimFade - Time.deltaTime * (1 / _grenadeAimTransitionTime));
        }

        Animator.SetLayerWeight(_layerIndexLeftHand, _grenadeAimFade);
    }
}
