/*
 * Static events link the game without direct references: BallManager raises launch and end, and
 * DestroyableEnvironment raises wall destruction with the wall's points. Each raise method checks
 * for subscribers first, so raising with none does nothing. Static events outlive scenes, so each
 * subscriber removes itself in OnDestroy.
 */
using UnityEngine;

public class GlobalEvent : MonoBehaviour
{
    public delegate void OnLaunchHandler();
    /// <summary>
    /// This trigs when the actually launching process start and the player can enter various commands
    /// </summary>
    public static event OnLaunchHandler OnLaunchE;
    public static void OnLaunch()
    {
        if (OnLaunchE != null)
        {
            OnLaunchE();
        }
    }

    public delegate void OnEndHandler();
    /// <summary>
    /// This trigs when the actually launching process end
    /// </summary>
    public static event OnEndHandler OnEndE;
    public static void OnEnd()
    {
        if (OnEndE != null)
        {
            OnEndE();
        }
    }

    public delegate void OnWallDestroyedHandler(float point);
    /// <summary>
    /// This trigs when the player destroyed a wall
    /// </summary>
    public static event OnWallDestroyedHandler OnWallDestroyedE;
    public static void OnWallDestroyed(float point)
    {
        if (OnWallDestroyedE != null)
        {
            OnWallDestroyedE(point);
        }
    }
}
