// Stand-in for UnityEngine.Animator: states read from a placeholder JSON controller (lengths, chaining, animation events); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{

    public class Animator : Behaviour
    {
        // Resources path of a TextAsset: {"default": "State", "states": {"State": {"length": 1.0, "loop": false,
        // "next": "Other", "events": [{"time": 0.5, "function": "RaiseEvent", "arg": "WhiteScreen"}]}}}
        [SerializeField] string controllerPath = "";

        sealed class Controller
        {
            [JsonProperty("default")] public string initial;
            public Dictionary<string, State> states = new Dictionary<string, State>();
        }
        sealed class State
        {
            public float length;
            public bool loop;
            public string next;
            public List<Event> events = new List<Event>();
        }
        sealed class Event
        {
            public float time;
            public string function;
            public string arg;
        }

        Controller controller;
        bool started;
        State state;
        float time, firedUpTo;

        static readonly List<Animator> all = new List<Animator>();

        static Animator()
        {
            Engine.FrameTick += TickAll;
            Engine.OnReset += all.Clear;
        }

        void Awake() { if (!all.Contains(this)) all.Add(this); }

        public void Play(string stateName)
        {
            Load();
            started = true;
            Enter(stateName);
        }

        void Load()
        {
            if (controller != null) return;
            var asset = string.IsNullOrEmpty(controllerPath) ? null : Resources.Load<TextAsset>(controllerPath);
            controller = asset != null ? JsonConvert.DeserializeObject<Controller>(asset.text) : new Controller();
            controller.states ??= new Dictionary<string, State>();
        }

        void Enter(string name)
        {
            if (name != null && !controller.states.ContainsKey(name))
                Debug.LogWarning($"Animator on {gameObject.name}: state {name} could not be found");
            state = name != null && controller.states.TryGetValue(name, out var s) ? s : null;
            time = 0f;
            firedUpTo = -1f;
        }

        static void TickAll()
        {
            all.RemoveAll(a => a == null);
            foreach (var a in all.ToArray())
                if (a != null && a.isActiveAndEnabled) a.Tick();
        }

        // The first frame enters the default state; later frames advance time, raise the events passed and follow "next" or loop.
        void Tick()
        {
            Load();
            if (!started)
            {
                started = true;
                Enter(controller.initial);
            }
            else time += Time.deltaTime;

            for (int guard = 0; guard < 100 && state != null && this; guard++)
            {
                var current = state;
                float end = Math.Min(time, current.length);
                foreach (var e in current.events.Where(e => e.time > firedUpTo && e.time <= end).OrderBy(e => e.time).ToList())
                {
                    Raise(e);
                    if (state != current || !this) return;
                }
                firedUpTo = end;
                if (time < current.length || current.length <= 0f && current.next == null) return;
                float over = time - current.length;
                if (current.loop && current.length > 0f) { time = over; firedUpTo = -1f; }
                else if (current.next != null) { Enter(current.next); time = over; }
                else return;
            }
        }

        // The core's SendMessage converts the string argument to the receiver's parameter type (an enum by name).
        void Raise(Event e) => gameObject.SendMessage(e.function, e.arg, SendMessageOptions.DontRequireReceiver);
    }
}
