/*
 * Keeps a list of projectiles. On every Zenject fixed tick it calls UpdateBehaviour on each one
 * with Unity's fixed delta time.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Weapon.Projectile;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Weapon.Projectile
{
    public class ProjectileManager : IFixedTickable
    {
        private List<IProjectileBehaviour> _projectileBehaviour = new List<IProjectileBehaviour>();

        public void AddProjectile(IProjectileBehaviour projectileBehaviour)
        {
             // The list only grows here; adding the same instance twice means it is ticked twice.
             _projectileBehaviour.Add(projectileBehaviour);
        }

        public void FixedTick()
        {
            for (var i = 0; i < _projectileBehaviour.Count; i++)
            {
                 _projectileBehaviour[i].UpdateBehaviour(Time.fixedDeltaTime);
            }
        }
    }
}
