/*
 * Handles only weapon-change animation for a spectated character. ChangeWeapon sets the WeaponType
 * parameter and trigger and starts a countdown, and Update fades the WeaponChanging layer in and
 * out from that countdown. Start caches the hashes and layer index these calls use, and unlike the
 * full controller it plays no initial change.
 */
using System.Collections.Generic;
using UnityEngine;
using Design.Model.Enums;

public class SpectatedCharacterAnimationController : MonoBehaviour
{
    [SerializeField]
    private Transform _root;
    [SerializeField]
    private float _weaponChangeTransitionTime = 0.2f;

    private Dictionary<WeaponAnimationType, int> _animationWeaponTypeIndex = new Dictionary<WeaponAnimationType, int>
    {
        {WeaponAnimationType.OneHandedRange, 1 },
        {WeaponAnimationType.TwoHandedMelee, 0 },
        {WeaponAnimationType.TwoHandedRange, 2 },
        {WeaponAnimationType.Binoculars, 3 },
    };

    private bool _isWeaponChange;
    private float _weaponChangeFade;
    private float _weaponChangeTime;

    private int _changeWeaponHash;
    private int _weaponTypeHash;
    private int _layerIndexWeaponChange;

    private Animator _animator;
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

    void Start()
    {
        if (_root == null)
        {
            _root = transform;
        }

        _changeWeaponHash = Animator.StringToHash("ChangeWeapon");
        _weaponTypeHash = Animator.StringToHash("WeaponType");

        _layerIndexWeaponChange = Animator.GetLayerIndex("WeaponChanging");
    }

    /// <summary>
    /// The timing matches the full controller: fade in over the transition, hold, then fade out
    /// during the last transition time before time elapses. None is reported as an error and leaves
    /// the animator unchanged.
    /// </summary>
    public void ChangeWeapon(WeaponAnimationType weaponType, float time)
    {
        _isWeaponChange = true;
        _weaponChangeTime = time - _weaponChangeTransitionTime;        

        if (weaponType != WeaponAnimationType.None)
        {
            Animator.SetInteger(_weaponTypeHash, _animationWeaponTypeIndex[weaponType]);
            Animator.SetTrigger(_changeWeaponHash);
        }
        else
        {
            Debug.LogError("Error weapon animation type is None");
        }
    }

    /// <summary>
    /// A transition time of 0.2 at 60 fps gives a step of about 0.083, so a full fade takes 12
    /// frames.
    /// </summary>
    void Update()
    {
        _weaponChangeTime -= Time.deltaTime;

        if (_weaponChangeTime <= 0)
        {
            _isWeaponChange = false;
        }

        if (_isWeaponChange && !Mathf.Approximately(_weaponChangeFade, 1.0f))
        {
            _weaponChangeFade = Mathf.Clamp01(_weaponChangeFade + Time.deltaTime * (1 / _weaponChangeTransitionTime));
        }
        else if (!_isWeaponChange && !Mathf.Approximately(_weaponChangeFade, 0.0f))
        {
            _weaponChangeFade = Mathf.Clamp01(_weaponChangeFade - Time.deltaTime * (1 / _weaponChangeTransitionTime));
        }

        Animator.SetLayerWeight(_layerIndexWeaponChange, _weaponChangeFade);
    }
}
