/*
 * Returns a particle effect to its pool once the base class reports all its particle systems dead.
 */
using UnityEngine;
using Ez.Pooly;

namespace MirzaBeig.ParticleSystems
{
    public class ParticleDespawn : ParticleSystems
    {
        protected override void Awake()
        {
            base.Awake();
        }

        // Use this for initialization.
        protected override void Start()
        {
            base.Start();
            // Start runs once per instance, so the handler is attached once even when the pool
            // reuses the object.
            onParticleSystemsDeadEvent += onParticleSystemsDead;
        }

        private void onParticleSystemsDead()
        {
            Pooly.Despawn(transform);
        }


        // Update is called once per frame.
        protected override void Update()
        {
            base.Update();
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();

        }
    }
}
