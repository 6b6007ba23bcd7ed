/*
 * Central dispatch for 2D collisions. Callers pass the source and target objects, and the tags of
 * both pick a handler, which finds the relevant components with GetComponentInParent. A player
 * hitting an enemy can take the enemy's vehicle before damaging it. Wall contacts are reported on
 * enter and exit to both the player and the wall. Building hits are broadcast by the building, and
 * boss hits damage the boss and report whether it is defeated. Enemy-on-wall and meteor-slam
 * contacts damage enemies directly.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public static class CollisionResolver
    {
        public class Tag
        {
            public const string Player = "Player";
            public const string Damage = "Damage";
            public const string Wall = "Wall";
            public const string LocationSensor = "LocationSensor";
            public const string Building = "Building";
            public const string WallOut = "WallOut";
            public const string MeteorSlam = "MeteorSlam";
            public const string Boss = "Boss";
        }

        public static void Resolve(this Collider2D source, Collider2D target)
        {
            Resolve(source.gameObject, target.gameObject);
        }

        public static void Resolve(GameObject source, GameObject target)
        {
            // The Player, Damage and MeteorSlam blocks are separate ifs, but a GameObject has a
            // single tag, so at most one of them runs.
            if (source.CompareTag(Tag.Player))
            {
                if (target.CompareTag(Tag.Damage))
                {
                    Resolve(source.GetComponentInParent<PlayerCollision>(), target.GetComponentInParent<Enemy>());
                }
                else if (target.CompareTag(Tag.Wall))
                {
                    // The Wall tag counts as entering the wall and WallOut as leaving it, chosen
                    // by the third argument.
                    Resolve(source.GetComponentInParent<PlayerCollision>(), target.GetComponentInParent<Wall>(), true);
                }
                else if (target.CompareTag(Tag.WallOut))
                {
                    Resolve(source.GetComponentInParent<PlayerCollision>(), target.GetComponentInParent<Wall>(), false);
                }
                else if (target.CompareTag(Tag.Building))
                {
                    Resolve(source.GetComponentInParent<Player>(), target.GetComponentInParent<Building>());
                }
                else if (target.CompareTag(Tag.Boss))
                {
                    Resolve(source.GetComponentInParent<PlayerCollision>(), target.GetComponentInParent<Boss>());
                }
            }

            if (source.CompareTag(Tag.Damage))
            {
                if (target.CompareTag(Tag.Wall) || target.CompareTag(Tag.WallOut))
                {
                    Damage(source.GetComponentInParent<Enemy>(), DamageSource.Wall, Vector3.zero, false);
                }
            }

            if (source.CompareTag(Tag.MeteorSlam))
            {
                // The hit point is the midpoint of the two transforms: positions (0,0) and (2,4)
                // give (1,2).
                var position = (source.transform.position + target.transform.position) * 0.5f;
                Damage(target.GetComponentInParent<Enemy>(), DamageSource.Player, position, false);
            }
        }

        static void Resolve(PlayerCollision playerCollision, Enemy enemy)
        {
            // A Damage-tagged object with no Enemy parent is skipped; playerCollision is assumed
            // present.
            if (enemy != null)
            {
                var enemyConfig = enemy.config;
                var isVehicleSwitched = false;

                if (enemyConfig.HasVehicle)
                {
                    // The switch result becomes isEnemyCaptured for the damage below, and the
                    // vehicle-hit event fires whether or not the switch succeeded.
                    isVehicleSwitched = playerCollision.vehicleController.TrySwitchVehicle(enemyConfig.vehicleConfig);
                    GameEvents.OnHitVehicle(enemyConfig.vehicleConfig.type);
                }

                playerCollision.OnCollideEnemy(enemy);

                var position = (playerCollision.transform.position + enemy.transform.position) * 0.5f;
                Damage(enemy, DamageSource.Player, position, isVehicleSwitched);
            }
        }

        static void Damage(Enemy enemy, DamageSource source, Vector3 position, bool isEnemyCaptured)
        {
            if (enemy != null)
            {
                enemy.Damage(new EnemyDamageResult(source, position, isEnemyCaptured));
            }
        }

        static void Resolve(PlayerCollision playerCollision, Wall wall, bool isEnter)
        {
            if (isEnter)
            {
                // The player's answer on whether the wall can be used is handed to the wall, so
                // both sides act on the same decision.
                var isWallAvailable = playerCollision.OnEnterWall(wall);
                wall.OnEnterWall(isWallAvailable);
            }
            else
            {
                playerCollision.OnExitWall(wall);
                wall.OnExitWall();
            }
        }

        static void Resolve(Player player, Building building)
        {
            if (building != null)
            {
                building.BroadcastOnDamageByPlayer(player.movement);
            }
        }

        static void Resolve(PlayerCollision playerCollision, Boss boss)
        {
            // Damage is applied before IsDefeated is read, so the hit that defeats the boss
            // reports true.
            boss.Damaged();

            playerCollision.OnCollideBoss(boss.IsDefeated);
        }
    }
}
