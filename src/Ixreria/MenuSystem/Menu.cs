/*
 * Menus come in two layers. The abstract base holds the menu, hide and placement settings and does
 * the showing and hiding. The generic subclass tracks the live instance of each concrete menu type
 * and routes Open and Close through MenuManager. Showing also notifies MenuManager's show
 * listeners, and hiding destroys or deactivates the object according to hideBehaviour.
 */
using UnityEngine;

namespace Ixreria.MenuSystem
{
    public class Menu<T> : Menu where T : Menu<T>
    {
        public static T Instance { get; set; }

        protected virtual void Awake ()
        {
            // A concrete menu must be declared as X : Menu<X> for this cast to succeed.
            Instance = (T) this;
        }

        protected virtual void OnDestroy ()
        {
            Instance = null;
        }

        public static T Open()
        {
            return MenuManager.Instance.Open<T>();
        }

        public static void Close ()
        {
            MenuManager.Instance.Close<T>();
        }

        public override void OnBackPressed ()
        {
            Close ();
        }
    }

    public abstract class Menu : MonoBehaviour
    {
        public MenuType menuType;
        public HideBehaviour hideBehaviour;
        public PlacementType placementType;

        public string ID
        {
            get
            {
                // Unity appends "(Clone)" to instantiated copies; stripping it makes a copy's ID
                // match the prefab name.
                return gameObject.name.Replace ("(Clone)", string.Empty);
            }
        }

        public void Show ()
        {
            Display (true);
            MenuManager.BroadcastMenuShow (this);
        }

        public void Hide ()
        {
            Display (false);
        }

        protected void Display (bool isActive)
        {
            switch (isActive)
            {
                case true:
                    switch (hideBehaviour)
                    {
                        // Both behaviours reactivate the object on show; any other HideBehaviour
                        // value leaves it as it is.
                        case HideBehaviour.DestroyGameObject:
                        case HideBehaviour.DisableGameObject:
                            gameObject.SetActive (true);
                            break;
                    }
                    break;
                case false:
                    switch (hideBehaviour)
                    {
                        case HideBehaviour.DestroyGameObject:
                            Destroy (gameObject);
                            break;
                        case HideBehaviour.DisableGameObject:
                            gameObject.SetActive (false);
                            break;
                    }
                    break;
            }
        }

        public abstract void OnBackPressed ();
    }
}
