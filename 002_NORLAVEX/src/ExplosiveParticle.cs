/*
 * Pooled explosion effect with an optional expanding distortion sphere. Play activates and starts
 * the particles and resets the distortion. Each frame, Update grows the sphere, fades its shader
 * power, and hides it after one second. Once the particle system stops playing, the object
 * deactivates itself and returns to its pool.
 */
using NORLAVEX.Pool;
using UnityEngine;

public class ExplosiveParticle : MonoBehaviour, IItemPool<ExplosiveParticle>
{
    [SerializeField]
    private ParticleSystem _particleSystem;
    [SerializeField]
    private float _distortionPower = 4f;
    [SerializeField]
    private GameObject _distortion;

    /// <summary>
    /// Seconds elapsed since Play, driving the distortion animation.
    /// </summary>
    private float _time;
    private float _radius = 1f;
    /// <summary>
    /// Per-object material taken from Renderer.material in Awake, so changing its power does not
    /// affect other explosions.
    /// </summary>
    private Material _material;

    public PoolItems<ExplosiveParticle> Pool { get; set; }
    

    /// <summary>
    /// Needs Awake to have run first, because a distortion object with no _material would fail at
    /// SetFloat.
    /// </summary>
    public void Play(float size)
    {
        _particleSystem.gameObject.SetActive(true);

        // The sphere's final scale is twice the size. For example, size 1.5 gives a radius of 3.
        _radius = 2f * size;
        _time = 0f;
        if (_distortion != null)
        {
            _distortion.transform.localScale = Vector3.zero;
            _material.SetFloat("_Power", _distortionPower);
            _distortion.SetActive(true);
        }
        _particleSystem.Play();
    }

    public void RemoveObject()
    {
        _particleSystem.gameObject.SetActive(false);

        // Pool must be assigned by the owning pool before the first removal.
        Pool.PutBack(this);
    }

    public void Init()
    {

    }

    private void Awake()
    {
        if (_distortion != null)
        {
            _material = _distortion.GetComponent<Renderer>().material;
        }
    }

    private void Update()
    {
        if (_particleSystem.gameObject.activeSelf)
        {
            if (_distortion != null && _distortion.activeSelf)
            {
                _time += Time.deltaTime;
                // The time is doubled, so the sphere reaches full radius after 0.5 s. At _time
                // 0.25 with radius 3, the scale is 1.5.
                var t = _time * 2;
                var radius = _radius * Mathf.Clamp01(t);
                _distortion.transform.localScale = new Vector3(radius, radius, radius);
                // Power fades linearly to zero over one second. With the default power of 4, it is
                // 3 at 0.25 s.
                _material.SetFloat("_Power", (1f - Mathf.Clamp01(_time)) * _distortionPower);
                if (_time >= 1f)
                {
                    _distortion.SetActive(false);
                }
            }

            // Returning to the pool waits for the particles, not the distortion, to finish.
            if (!_particleSystem.isPlaying)
            {
                RemoveObject();
            }
        }
    }    
}
