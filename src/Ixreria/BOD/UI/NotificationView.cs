/*
 * Holds the OK button that NotificationMenu subscribes to.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class NotificationView : MonoBehaviour
    {
        public Button okButton;
    }
}
