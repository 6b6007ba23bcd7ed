/*
 * Asks Blackboard.Inventory about each booster type when Initialize runs and stores the answers in
 * a static dictionary shared by all instances. For each booster the player owns, it sets the
 * matching flag on the vehicle controller.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    public class Booster :  MonoBehaviour
    {
        public VehicleController vehicleController;

        [ShowInInspector, ReadOnly]
        public static Dictionary<BoosterType, bool> inventory = new Dictionary<BoosterType, bool>();

        public void Initialize()
        {
            SetupAndConsumeBooster();
        }

        void SetupAndConsumeBooster()
        {
            // A fresh dictionary on every run keeps a second Initialize from throwing on duplicate
            // keys in Add.
            inventory = new Dictionary<BoosterType, bool>();
            // Each index from 0 to count-1 is cast to BoosterType, so the enum's values must be
            // contiguous from zero.
            for(int i = 0; i < Enum.GetNames(typeof(BoosterType)).Length; i++)
            {
                var type = (BoosterType) i;
                var isBoosterAvailable = Blackboard.Inventory.HasBooster(type);
                inventory.Add(type, Blackboard.Inventory.HasBooster(type));

                if (isBoosterAvailable)
                {
                    ApplyBooster(type);
                }
            }
        }

        void ApplyBooster(BoosterType type)
        {
            if (type == BoosterType.ExtraJump)
            {
                vehicleController.defaultVehicleControl.hasExtraJump = true;
            }

            if (type == BoosterType.PerfectLaunch)
            {
                vehicleController.launchVehicleControl.isPerfectLaunch = true;
            }
            
            if (type == BoosterType.Revive)
            {
                vehicleController.defaultVehicleControl.canRevive = true;
            }
        }

        public bool IsBoosterAvailable(BoosterType type)
        {
            // Before Initialize has run the dictionary is empty, and this indexer throws.
            return inventory[type];
        }
    }

    [Serializable]
    public class PerfectLaunchConfig
    {
        public float multiplier;
    }

    [Serializable]
    public class ReviveConfig
    {
        public Vector2 velocity;
    }

    [Serializable]
    public class ExtraJumpConfig
    {
        public int charge;
    }
}
