/*
 * Wires the gameplay scene's objects together in two passes driven by GameplayInstaller. Construct
 * hands each component the references it needs, mostly the player. Initialize then starts them:
 * the player and tracker get the first underpants entry from the Blackboard, and the camera and
 * VFX get the ProCamera2D singleton. Construct must run first, because Initialize relies on the
 * links it sets up.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    public class GameplayEntityInstaller : MonoBehaviour
    {
        [Title("External Components")]
        public Player player;
        public Transform deadFocusPoint;

        [Title("Children GameObjects")]
        public InputBroker inputBroker;
        public Spawner spawner;
        public SpawnController spawnController;
        public EntityRecycler entityRecycler;
        public EntitySpawner entitySpawner;
        public GameplayTracker gameplayTracker;
        public GameLoop gameLoop;
        public CameraController cameraManager;
        public VFXManager vfxManager;
        public TimeController timeController;

        [Title("Temp Object")]
        public Underpants underpants => Blackboard.Instance.underpants[0];

        public void Construct()
        {
            player.Construct(inputBroker, spawner, timeController);
            spawnController.Construct(this.player);
            entitySpawner.Construct(this.player);
            entityRecycler.Construct(this.player.transform, entitySpawner);
            gameplayTracker.Construct(this.player, spawnController);
            gameLoop.Construct(this.player, gameplayTracker);
            vfxManager.Construct();
        }

        public void Initialize()
        {
            spawnController.Initialize();
            player.Initialize(underpants);
            gameplayTracker.Initialize(underpants);
            gameLoop.Initialize();
            cameraManager.Initialize(ProCamera2D.Instance, this.player.transform, this.deadFocusPoint);
            vfxManager.Initialize(ProCamera2D.Instance);
        }
    }
}
