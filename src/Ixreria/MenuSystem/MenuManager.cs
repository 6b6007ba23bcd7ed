/*
 * Keeps one pooled instance per menu class, keyed by class name, along with a stack of open menus.
 * Open takes the pooled instance or loads the prefab of the same name from Resources. It then
 * pushes the menu, shows it and moves it to the last sibling slot. Close removes the named
 * instance from the stack and hides it, and shows the new top again if the closed menu was on top.
 * FullScreen menus clear the whole stack before being pushed, and Escape calls OnBackPressed on
 * the top menu.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Ixreria.MenuSystem
{
    public class MenuManager : MonoBehaviourSingleton<MenuManager>
    {
        public List<Menu> stack = new List<Menu>();

        Dictionary<string, Menu> pool = new Dictionary<string, Menu>();

        Dictionary<PlacementType, Transform> parents = new Dictionary<PlacementType, Transform>();

        public delegate void MenuShowHandler(Menu menu);
        public static event MenuShowHandler onShowE;

        // Event
        public static void BroadcastMenuShow (Menu menu)
        {
            if (onShowE != null)
            {
                onShowE (menu);
            }
        }

        Transform GetParent(PlacementType placement)
        {
            if (!parents.ContainsKey(placement))
            {
                // The child at PARENTS/<placement> is looked up once and cached, including a null
                // result if that child is missing.
                Transform parent = transform.Find($"PARENTS/{placement}");
                parents.Add(placement, parent);
            }
            
            return parents[placement];
        }

        public T Open<T> () where T : Menu
        {
            var instance = GetInstance<T> ();
            AddToStack (instance);

            Show (instance);

            return instance;
        }

        public void Close<T> () where T : Menu
        {
            string menuType = typeof (T).Name;

            if (!pool.ContainsKey (menuType))
            {
                Debug.LogErrorFormat ("{0} is not in instances.", menuType);
                return;
            }

            // The pool check runs first, so a pooled menu with an empty stack logs this error
            // instead of reaching stack.Last.
            if (stack.Count == 0)
            {
                Debug.LogErrorFormat ("{0} cannot be closed because menu stack is empty", menuType);
                return;
            }

            var instance = pool[menuType];

            RemoveFromStack (instance);
            Hide (instance);
        }

        private void ClearStack ()
        {
            while (stack.Count > 0)
            {
                Menu menu = stack.Last ();
                Hide (menu);
                stack.Remove (menu);
            }
        }

        private void AddToStack (Menu menu)
        {
            switch (menu.menuType)
            {
                case MenuType.FullScreen:
                    ClearStack ();
                    break;
            }

            stack.Add (menu);
        }

        private void RemoveFromStack (Menu menu)
        {
            // Last is read before removal to tell whether the top was closed; closing a lower menu
            // leaves the current top as it is.
            var last = stack.Last ();

            stack.Remove (menu);

            if (last == menu && stack.Count > 0)
            {
                stack.Last ().Show ();
            }
        }

        private void Show (Menu menu)
        {
            menu.Show ();
            Place (menu);
        }

        private void Hide (Menu menu)
        {
            switch (menu.hideBehaviour)
            {
                case HideBehaviour.DestroyGameObject:
                    // Destroyed menus leave the pool so the next Open loads a fresh copy; disabled
                    // ones stay pooled for reuse.
                    pool.Remove (menu.GetType ().Name);
                    break;
            }

            menu.Hide ();
        }

        T GetInstance<T> () where T : Menu
        {
            // Keys are bare class names, matching the Resources prefab names, so two menu classes
            // with the same name in different namespaces share one slot.
            string menuType = typeof (T).Name;

            if (pool.ContainsKey (menuType))
            {
                return (T) pool[menuType];
            }

            var newInstance = CreateInstance<T> ();
            pool.Add (menuType, newInstance);
            return newInstance;
        }

        T CreateInstance<T> () where T : Menu
        {
            var resourceName = typeof (T).Name;
            var resource = Resources.Load<T> (resourceName);
            if (resource != null)
            {
                return Instantiate(resource, GetParent(resource.placementType));
            }
            
            // Thrown when no prefab named after the class exists under Resources.
            throw new MissingReferenceException ("Prefab not found for type " + typeof (T));  
        }

        void Place (Menu menu)
        {
            menu.transform.SetAsLastSibling ();
        }

        void Update ()
        {
            if (Input.GetKeyDown (KeyCode.Escape) && stack.Count > 0)
            {
                stack.Last ().OnBackPressed ();
            }
        }
    }
}
