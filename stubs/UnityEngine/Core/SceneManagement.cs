// Stand-in for Unity's SceneManagement: scenes are built by builders the host registers; AsyncOperation holds at 0.9 until activation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal int framesLeft = 2;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal void Complete() { isDone = true; progress = 1f; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() { return Engine.RootObjects(); }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

        /// <summary>The host registers how each scene is built; the builder creates the root objects.</summary>
        public static void Register(string name, Action builder) { builders[name] = builder; }

        internal static void ResetScenes() { operations.Clear(); active = default(Scene); }

        public static Scene GetActiveScene() { return active; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!builders.ContainsKey(sceneName)) throw new ArgumentException("Scene not registered: " + sceneName);
            var op = new AsyncOperation { scene = sceneName };
            operations.Add(op);
            return op;
        }

        /// <summary>Builds a scene at once: objects not kept on load are destroyed, the builder runs, fields are completed, objects wake.</summary>
        public static void LoadNow(string name)
        {
            if (!builders.TryGetValue(name, out var builder)) throw new ArgumentException("Scene not registered: " + name);
            Engine.DestroySceneObjects();
            active = new Scene { name = name };
            var before = Engine.RootObjects().ToList();
            Engine.Build(builder, before);
            Debug.Log("Scene loaded: " + name);
        }

        internal static void ProcessPending()
        {
            foreach (var op in operations.ToList())
            {
                if (op.framesLeft > 0) { op.framesLeft--; op.progress = 0.9f * (2 - op.framesLeft) / 2f; continue; }
                op.progress = 0.9f;
                if (!op.allowSceneActivation) continue;
                operations.Remove(op);
                LoadNow(op.scene);
                op.Complete();
            }
        }
    }
}

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static GameObject[] RootObjects() { return Roots().ToArray(); }

        /// <summary>Runs a scene builder: objects are created asleep, their unset fields completed, then they wake.</summary>
        internal static void Build(Action builder, List<GameObject> kept)
        {
            var roots = Building(() =>
            {
                builder();
                var made = Roots().Where(g => !kept.Contains(g)).ToList();
                CompleteHierarchy(made, null);
                return made;
            });
            WakeAll(roots);
        }
    }
}
