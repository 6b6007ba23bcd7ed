using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// Present only in a tutorial run; the HUD looks for it to tell a tutorial run from a normal one.
    /// </summary>
    public class GameplayTutorial : MonoBehaviour
    {
    }
}
