namespace Ixreria.BOD
{
    /// <summary>
    /// A tutorial's state machine; its prefab lies in Resources/Tutorial under its ID.
    /// </summary>
    public class TutorialFSM : MonoBehaviourFSM
    {
        public string ID;
    }
}
