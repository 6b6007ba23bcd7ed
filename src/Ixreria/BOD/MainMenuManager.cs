using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    public class MainMenuManager : MonoBehaviour
    {
        [Title("Objects to Initialize")]
        public TopUIMenu topUIMenu;

        private Blackboard blackboard;

        public void Construct(Blackboard blackboard)
        {
            this.blackboard = blackboard;
        }

        /// <summary>
        /// Opens the main menu, then binds the top bar to the inventory.
        /// </summary>
        public void Initialize()
        {
            Menu<MainMenu>.Open();
            topUIMenu.Initialize(blackboard.inventory);
        }
    }
}
