// Stand-in for Unity's UnityEngine.Events: UnityEvent and UnityAction with runtime listeners and the calls wired in a prefab.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call wired in the editor and saved with the scene or prefab: the target object gets the method as SendMessage sends it, with the argument if one is set.</summary>
    [System.Serializable]
    public class PersistentCall
    {
        public GameObject m_Target;
        public string m_MethodName = "";
        public string m_Argument = "";
    }

    [System.Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.RemoveAll(c => c == call);

        // Listeners added or removed while invoking take effect from the next Invoke.
        public void Invoke()
        {
            foreach (var p in m_PersistentCalls.ToArray())
                if (p.m_Target != null) p.m_Target.SendMessage(p.m_MethodName, p.m_Argument == "" ? null : p.m_Argument);
            foreach (var call in calls.ToArray()) call();
        }
    }

    [System.Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.RemoveAll(c => c == call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray()) call(arg0);
        }
    }
}
