using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// Marks the point under the launcher that touches the ground.
    /// </summary>
    public class GroundChecker : MonoBehaviour
    {
    }
}
