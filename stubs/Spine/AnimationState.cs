// Stand-in for the Spine runtime (Spine): animation tracks over placeholder data (names, durations, events), advanced by the frame loop; nothing is drawn.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; }
    }

    public class Event
    {
        public Event(float time, EventData data) { Time = time; Data = data; }
        public EventData Data { get; }
        public float Time { get; }
    }

    public class Animation
    {
        internal readonly List<Event> events = new List<Event>();
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; }
        public float Duration { get; }
    }

    /// <summary>A skeleton's placeholder data: a TextAsset {"animations": {"name": {"duration": 1.0, "events": [{"name": "launch", "time": 0.5}]}}}.</summary>
    internal class SkeletonData
    {
        private const float DefaultDuration = 1f;
        private readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        internal SkeletonData(string path)
        {
            TextAsset asset = string.IsNullOrEmpty(path) ? null : Resources.Load<TextAsset>(path);
            if (asset == null) return;
            if (JObject.Parse(asset.text)["animations"] is not JObject all) return;
            foreach (var pair in all)
            {
                var animation = new Animation(pair.Key, (float?)pair.Value["duration"] ?? DefaultDuration);
                if (pair.Value["events"] is JArray events)
                    foreach (var e in events)
                        animation.events.Add(new Event((float?)e["time"] ?? 0f, new EventData((string)e["name"])));
                animation.events.Sort((a, b) => a.Time.CompareTo(b.Time));
                animations[pair.Key] = animation;
            }
        }

        /// <summary>An animation missing from the data lasts one second and has no events.</summary>
        internal Animation Find(string name)
            => animations.TryGetValue(name, out var animation) ? animation : new Animation(name, DefaultDuration);
    }

    public class Skeleton
    {
        private string skin;

        public void SetSkin(string skinName) { skin = skinName; }

        /// <summary>Bones and slots are not modelled, so there is no pose to reset.</summary>
        public void SetSlotsToSetupPose() { }
    }

    public class TrackEntry
    {
        internal float time, delay;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
            AnimationEnd = animation.Duration;
        }

        public Animation Animation { get; }
        public bool Loop { get; set; }
        public float AnimationEnd { get; set; }

        public event AnimationState.TrackEntryEventDelegate Event;

        internal void OnEvent(Spine.Event e) => Event?.Invoke(this, e);
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        private class Track
        {
            public TrackEntry current;
            public readonly List<TrackEntry> queue = new List<TrackEntry>();
        }

        private readonly SkeletonData data;
        private readonly Dictionary<int, Track> tracks = new Dictionary<int, Track>();

        internal AnimationState(SkeletonData data) { this.data = data; }

        private Track GetTrack(int index)
        {
            if (!tracks.TryGetValue(index, out var track)) tracks[index] = track = new Track();
            return track;
        }

        /// <summary>Plays the animation now, replacing the current one and dropping the queued ones.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Track track = GetTrack(trackIndex);
            track.queue.Clear();
            track.current = new TrackEntry(data.Find(animationName), loop);
            return track.current;
        }

        /// <summary>
        /// Queues the animation after the last one of the track: a delay above 0 counts from that one's start,
        /// otherwise it is added to the end of that one (the end of its current loop when it loops).
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            Track track = GetTrack(trackIndex);
            if (track.current == null) return SetAnimation(trackIndex, animationName, loop);
            TrackEntry last = track.queue.Count > 0 ? track.queue[^1] : track.current;
            if (delay <= 0)
            {
                float end = last.AnimationEnd;
                delay += end <= 0 ? last.time : last.Loop ? end * (1 + (int)(last.time / end)) : Math.Max(end, last.time);
            }
            var entry = new TrackEntry(data.Find(animationName), loop) { delay = delay };
            track.queue.Add(entry);
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out var track) ? track.current : null;

        /// <summary>Advances every track by delta seconds, raising events and starting queued animations.</summary>
        internal void Update(float delta)
        {
            foreach (var track in new List<Track>(tracks.Values))
                Advance(track, delta);
        }

        private static void Advance(Track track, float delta)
        {
            while (track.current != null)
            {
                TrackEntry entry = track.current;
                TrackEntry next = track.queue.Count > 0 ? track.queue[0] : null;
                float target = entry.time + delta;
                if (next == null || target < next.delay)
                {
                    Play(entry, entry.time, target);
                    return;
                }
                float switchAt = Math.Max(entry.time, next.delay);
                Play(entry, entry.time, switchAt);
                if (track.current != entry) return; // a handler changed the track
                delta = target - switchAt;
                track.queue.RemoveAt(0);
                track.current = next;
            }
        }

        /// <summary>
        /// Moves the entry's time from before to after, raising the events in [before, after) and, at each loop end
        /// crossed, the events set at the end.
        /// </summary>
        private static void Play(TrackEntry entry, float before, float after)
        {
            entry.time = after;
            float end = entry.AnimationEnd;
            if (end <= 0) return;
            int first = entry.Loop ? (int)(before / end) : 0, last = entry.Loop ? (int)(after / end) : 0;
            for (int loop = first; loop <= last; loop++)
            {
                float start = loop * end, loopEnd = start + end;
                foreach (var e in entry.Animation.events)
                    if (e.Time < end && start + e.Time >= before && start + e.Time < after) entry.OnEvent(e);
                if (before < loopEnd && loopEnd <= after)
                    foreach (var e in entry.Animation.events)
                        if (e.Time >= end) entry.OnEvent(e);
            }
        }
    }
}
