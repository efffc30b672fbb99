/*
 * Draws footprints as particles placed by hand into one ParticleSystem on this object. Zenject
 * calls Initialize through injection, which must happen before AddFootstep. Initialize sizes a
 * particle buffer to maxParticles.
 */
using UnityEngine;
using Zenject;

namespace NORLAVEX.CharacterFootsteps
{
	public class FootstepManager : MonoBehaviour, IFootstepManager
	{
		private Color _color;
		private ParticleSystem _particleSystem;
		private ParticleSystem.Particle[] _particles;
		private int _particalCount;
		private float _lifetime = 8f;
		private float _opacity = 0.32f;
		private float _size = 0.45f;

		/// <summary>
		/// Reads the live particles into the buffer, then adds the new one after them. When the
		/// buffer is full, the new particle overwrites index 0 instead. With a maxParticles of 100
		/// and 100 live particles, slot 0 is replaced and the count stays at 100.
		/// </summary>
		public void AddFootstep(Vector3 position, float angle)
		{
			_particalCount = _particleSystem.particleCount;
			var particle = new ParticleSystem.Particle()
			{
				position = position,
				rotation = angle,
				startColor = _color,
				startSize = _size,
				remainingLifetime = _lifetime,
				startLifetime = _lifetime,
			};
			_particleSystem.GetParticles(_particles);

			var id = _particalCount;
			if (_particalCount != _particleSystem.main.maxParticles)
			{
				_particalCount++;
			}
			else
			{
				id = 0;
			}
			_particles[id] = particle;
			_particleSystem.SetParticles(_particles, _particalCount);
		}

		[Inject]
		private void Initialize()
		{
			_particleSystem = GetComponent<ParticleSystem>();
			// White tint with an alpha equal to _opacity (0.32).
			_color = new Color(1f, 1f, 1f, _opacity);
			_particles = new ParticleSystem.Particle[_particleSystem.main.maxParticles];
		}
	}
}
