/*
 * Holds the exit and continue buttons that ExitGameMenu subscribes to.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Ixreria.BOD.UI
{
    public class ExitGameView : MonoBehaviour
    {
        public Button exitButton;
        public Button continueButton;
    }
}
