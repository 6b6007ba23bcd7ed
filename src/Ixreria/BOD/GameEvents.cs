/*
 * Static event hub. Each game event has a delegate type, a static event and a static raise method,
 * and raising an event with no subscribers does nothing. Because the events are static,
 * subscribers stay attached until they remove themselves, whichever instance or scene added them.
 */
namespace Ixreria.BOD
{
    public class GameEvents
    {
        public delegate void DefeatBossHandler();
        public delegate void DisablePauseHandler();
        public delegate void EnablePauseHandler();
        public delegate void HitLootboxHandler();
        /// <summary>
        /// The VehicleType argument tells subscribers which kind of vehicle was hit.
        /// </summary>
        public delegate void HitVehicleHandler(VehicleType type);
        public delegate void PausedHandler();
        public delegate void PlayerBeyondTheWallHandler();
        public delegate void PlayerDeadHandler();
        /// <summary>
        /// Carries whether the wall entry succeeded, which the tracker uses to count milestones.
        /// </summary>
        public delegate void PlayerEnterWall(bool isSuccess);
        public delegate void ResultHandler();
        public delegate void StartGameHandler();

        /// <summary>
        /// A component that subscribes must unsubscribe when it is destroyed, as GameLoop does in
        /// OnDestroy. Otherwise the static event keeps calling a dead object.
        /// </summary>
        public static event PlayerDeadHandler onPlayerDeadE;
        public static event PlayerEnterWall onPlayerEnterWallE;
        public static event ResultHandler onResultE;
        public static event PausedHandler onPausedE;
        public static event PlayerBeyondTheWallHandler onPlayerBeyondTheWallE;
        public static event DisablePauseHandler onDisablePauseE;
        public static event EnablePauseHandler onEnablePauseE;
        public static event HitLootboxHandler onHitLootboxE;
        public static event HitVehicleHandler onHitVehicleE;
        public static event StartGameHandler onGameStartE;
        public static event DefeatBossHandler onDefeatBossE;

        /// <summary>
        /// Every raise method uses a null-conditional invoke. If one handler throws, the handlers
        /// after it in the invocation list are not called.
        /// </summary>
        public static void OnPlayerDead()
        {
            onPlayerDeadE?.Invoke();
        }

        public static void OnPlayerEnterWall(bool isSuccess)
        {
            onPlayerEnterWallE?.Invoke(isSuccess);
        }

        public static void OnResult()
        {
            onResultE?.Invoke();
        }

        public static void OnPaused()
        {
            onPausedE?.Invoke();
        }

        public static void OnPlayerBeyondTheWall()
        {
            onPlayerBeyondTheWallE?.Invoke();
        }

        public static void OnDisablePause()
        {
            onDisablePauseE?.Invoke();
        }

        public static void OnEnablePause()
        {
            onEnablePauseE?.Invoke();
        }

        public static void OnHitLootbox()
        {
            onHitLootboxE?.Invoke();
        }

        public static void OnHitVehicle(VehicleType type)
        {
            onHitVehicleE?.Invoke(type);
        }

        public static void OnGameStart()
        {
            onGameStartE?.Invoke();
        }

        public static void OnDefeatBoss()
        {
            onDefeatBossE?.Invoke();
        }
    }
}
