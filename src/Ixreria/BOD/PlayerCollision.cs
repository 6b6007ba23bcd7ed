/*
 * Receives player collision events, forwards each one to the collision handler of whichever
 * vehicle is currently active, and then republishes wall and enemy events as Rx streams. Each
 * subject is created only when a subscriber first asks for its stream, so events raised before
 * that are not published. Entering a wall first switches back to the default vehicle, so the
 * default vehicle's collision handler is the one that handles walls.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UniRx;
using System;

namespace Ixreria.BOD
{
    public class PlayerCollision : MonoBehaviour
    {
        [TitleAttribute("Components")]
        public Movement            movement;
        public VehicleController vehicleController;

        Subject<Enemy> onCollideEnemy;
        Subject<Unit> onExitWall;
        Subject<bool> onEnterWall;

        /// <summary>
        /// Evaluated on every use, so it follows vehicle switches, including the one made at the
        /// start of OnEnterWall.
        /// </summary>
        VehicleCollision activeVehicleCollision { get{ return vehicleController.activeVehicle.collision; } }

        public bool OnEnterWall(Wall wall)
        {
            vehicleController.SwitchVehicleToDefault();
            bool complete = activeVehicleCollision.OnEnterWall(wall);
            if(onEnterWall != null)
            {
                // Publishes the same result the vehicle handler returned.
                onEnterWall.OnNext(complete);
            }
            
            return complete;
        }

        public void OnExitWall(Wall wall)
        {
            activeVehicleCollision.OnExitWall(wall);
            if(onExitWall != null)
            {
                onExitWall.OnNext(Unit.Default);
            }
        }

        public void OnCollideEnemy(Enemy enemy)
        {
            activeVehicleCollision.OnCollideEnemy(enemy);
            if(onCollideEnemy != null)
            {
                onCollideEnemy.OnNext(enemy);
            }
        }

        /// <summary>
        /// Boss collisions are only forwarded; no stream exists for them.
        /// </summary>
        public void OnCollideBoss(bool success)
        {
            activeVehicleCollision.OnCollideBoss(success);
        }
        public IObservable<Enemy> OnCollideEnemy()
        {
            return onCollideEnemy ?? (onCollideEnemy = new Subject<Enemy>());
        }
        public IObservable<Unit> OnExitWall()
        {
            return onExitWall ?? (onExitWall = new Subject<Unit>());
        }
        public IObservable<bool> OnEnterWall()
        {
            return onEnterWall ?? (onEnterWall = new Subject<bool>());
        }
    }

}
