/*
 * Manages two full-screen particle effects and pooled one-off effects. Construct makes copies of
 * the leaf and wind prefabs, and Initialize parents them to the camera so they move with the view.
 * SpawnVFX looks an effect up by ID, takes an instance from ObjectPoolController and subscribes to
 * its AutoRecycleParticle, so RecycleVFX hands it back through ObjectPoolController.Destroy.
 * Construct must run before Initialize, and both must run before PlayWindVFX or StopWindVFX.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// Spawns VFX.
    /// </summary>
    public class VFXManager : MonoBehaviourSingleton<VFXManager>
    {
        [Title("Full Screen VFX")]
        public ParticleSystem leafParticle;
        public ParticleSystem windParticle;

        [Title("Dynamic VFX")]
        public VFXDatabase vfxDatabase;

        private ProCamera2D cameraObject;
        private ParticleSystem leafParticleInstance;
        private ParticleSystem windParticleInstance;

        public void Construct()
        {
            leafParticleInstance = Instantiate(leafParticle);
            windParticleInstance = Instantiate(windParticle);
        }

        public void Initialize(ProCamera2D cameraObject)
        {
            this.cameraObject = cameraObject;
            leafParticleInstance.transform.SetParent(this.cameraObject.transform, false);
            // The prefab's own world position becomes the instance's local offset from the camera.
            leafParticleInstance.transform.localPosition = leafParticle.transform.position;
            windParticleInstance.transform.SetParent(this.cameraObject.transform, false);
            windParticleInstance.transform.localPosition = windParticle.transform.position;
        }

        public void SpawnVFX(string vfxID, Vector2 worldPosition, Vector2 velocity = new Vector2())
        {
            var vfx = vfxDatabase.GetVFX(vfxID);
            // When the database returns null, the call does nothing.
            if (vfx != null)
            {
                var instance = ObjectPoolController.Instantiate(vfx, worldPosition, vfx.transform.rotation);
                InitializeAndSubscribe(instance);
                var rb = instance.GetComponent<Rigidbody2D>();
                if (rb != null)
                {
                    rb.velocity = velocity;
                }
            }
        }

        private void InitializeAndSubscribe(GameObject vfx)
        {
            var particle = vfx.GetComponent<AutoRecycleParticle>();
            particle.Initialize();
            // The subscription ends when the instance is disabled, so a pooled object reused later
            // does not carry a handler left from this spawn.
            particle.OnRecycle()
                .TakeUntilDisable(vfx)
                .Subscribe(RecycleVFX);
        }

        public void RecycleVFX(AutoRecycleParticle toBeRecycled)
        {
            var rb = toBeRecycled.GetComponent<Rigidbody2D>();
            if (rb != null)
            {
                // Stops the body before the object goes back to the pool.
                rb.velocity = Vector2.zero;
            }

            ObjectPoolController.Destroy(toBeRecycled.gameObject);
        }

        public void PlayWindVFX()
        {
            windParticleInstance.Play(true);
        }

        public void StopWindVFX()
        {
            // StopEmitting lets the wind particles already alive finish instead of vanishing at
            // once.
            windParticleInstance.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }
    }
}
