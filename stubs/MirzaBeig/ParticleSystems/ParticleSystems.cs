// Replacement for the particle-systems base of Mirza Beig's effects: tells when all its particle systems have died.
using System;
using System.Linq;
using UnityEngine;

namespace MirzaBeig.ParticleSystems
{
    public class ParticleSystems : MonoBehaviour
    {
        public event Action onParticleSystemsDeadEvent;
        private bool alive;

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
        }

        /// <summary>
        /// Raises the event once each time every particle system under this object stops being alive.
        /// </summary>
        protected virtual void LateUpdate()
        {
            bool now = gameObject.Subtree().SelectMany(g => g.components.OfType<ParticleSystem>()).Any(p => p.IsAlive());
            if (alive && !now)
                onParticleSystemsDeadEvent?.Invoke();
            alive = now;
        }
    }
}
