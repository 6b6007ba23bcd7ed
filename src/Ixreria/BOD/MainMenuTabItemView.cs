/*
 * Ties a tab button to its lock sprite: the sprite is shown exactly when the button is not
 * interactable.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Ixreria.BOD
{
    public class MainMenuTabItemView : MonoBehaviour
    {
        public Button button;
        public GameObject lockSprite;


        public void SetInteractable(bool isInteractable)
        {
            button.interactable = isInteractable;
            lockSprite.SetActive(!isInteractable);
        }
    }
}
