/*
 * Swaps the scene backdrop: ChangeToCastleBackground shows the castle object and hides the regular
 * background object.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class Background : MonoBehaviour
    {
        public GameObject background;
        public GameObject castle;

        public void ChangeToCastleBackground()
        {
            castle.SetActive(true);
            background.SetActive(false);
        }
    }
}
