// Stand-in for the Spine runtime (Spine, Spine.Unity): placeholder skeletons whose animations are
// a name, a duration and timed events, played on track 0 by SkeletonAnimation.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry entry);
    public delegate void TrackEntryEventDelegate(TrackEntry entry, Event e);

    public class ExposedList<T>
    {
        /// <summary>
        /// Items always holds exactly Count elements, whereas Spine's ExposedList may keep spare
        /// slots past Count, so loops must stop at Count.
        /// </summary>
        public T[] Items = new T[0];
        public int Count => Items.Length;

        public void Add(T item)
        {
            Array.Resize(ref Items, Items.Length + 1);
            Items[Items.Length - 1] = item;
        }
    }

    public class EventData
    {
        public string Name { get; }
        public EventData(string name) => Name = name;
    }

    public class Event
    {
        public EventData Data { get; }
        public float Time { get; }

        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }
    }

    public class Animation
    {
        public string Name { get; }
        public float Duration { get; }
        public readonly List<Event> Events = new List<Event>();

        public Animation(string name, float duration, params (float time, string evt)[] events)
        {
            Name = name;
            Duration = duration;
            foreach (var e in events)
            {
                Events.Add(new Event(e.time, new EventData(e.evt)));
            }
        }
    }

    public class SkeletonData
    {
        public ExposedList<Animation> Animations = new ExposedList<Animation>();

        public static SkeletonData Make(params Animation[] anims)
        {
            var d = new SkeletonData();
            foreach (var a in anims)
            {
                d.Animations.Add(a);
            }
            return d;
        }

        public Animation FindAnimation(string name) => Array.Find(Animations.Items, a => a.Name == name);
    }

    public class TransformConstraint
    {
        public string Name;
        public float RotateMix = 1;
    }

    public class Skeleton
    {
        public SkeletonData data = new SkeletonData();
        readonly Dictionary<string, TransformConstraint> _constraints = new Dictionary<string, TransformConstraint>();

        /// <summary>
        /// Any name yields a constraint, made on its first request, whereas Spine returns null when
        /// the skeleton has no constraint of that name.
        /// </summary>
        public TransformConstraint FindTransformConstraint(string name)
        {
            if (!_constraints.TryGetValue(name, out var c))
            {
                _constraints[name] = c = new TransformConstraint { Name = name };
            }
            return c;
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public float TrackTime { get; set; }
        public bool Loop { get; set; }
        // Time in the current cycle up to which events have fired (-1: none yet, so events at 0 fire).
        internal float Last = -1;
    }

    public class AnimationState
    {
        readonly Skeleton _skeleton;
        // The game plays only track 0.
        TrackEntry _current;
        /// <summary>
        /// Only Start and Event are raised here, whereas Spine's AnimationState also raises
        /// Interrupt, End, Complete and Dispose.
        /// </summary>
        public event TrackEntryDelegate Start;
        public event TrackEntryEventDelegate Event;

        public AnimationState(Skeleton skeleton) => _skeleton = skeleton;

        /// <summary>
        /// The track index is ignored, whereas Spine returns the entry of the given track, or null
        /// for a track that was never set.
        /// </summary>
        public TrackEntry GetCurrent(int track) => _current;
        public void ClearTrack(int track) => _current = null;

        internal TrackEntry SetAnimation(string name, bool loop, bool raise)
        {
            var a = _skeleton.data.FindAnimation(name) ?? throw new ArgumentException("Animation not found: " + name);
            var e = _current = new TrackEntry { Animation = a, Loop = loop };
            if (raise)
            {
                Start?.Invoke(e);
            }
            return e;
        }

        /// <summary>Advances the track by delta seconds, raising the events it passes.</summary>
        public void Update(float delta)
        {
            var e = _current;
            if (e == null)
            {
                return;
            }
            var d = e.Animation.Duration;
            var now = Math.Max(e.Last, 0) + delta;
            e.TrackTime += delta;
            while (true)
            {
                var end = Math.Min(now, d);
                foreach (var ev in e.Animation.Events)
                {
                    if (ev.Time > e.Last && ev.Time <= end)
                    {
                        Event?.Invoke(e, ev);
                        if (_current != e)
                        {
                            return;
                        }
                    }
                }
                e.Last = end;
                if (!e.Loop || d <= 0 || now < d)
                {
                    break;
                }
                now -= d;
                e.Last = -1;
            }
        }
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineEvent : Attribute
    {
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public Skeleton skeleton;
        public AnimationState state;
        public bool loop;
        public float timeScale = 1;
        [SerializeField] string _animationName;

        public SkeletonAnimation()
        {
            skeleton = new Skeleton();
            state = new AnimationState(skeleton);
        }

        /// <summary>The placeholder skeleton data (host-filled; shared by clones, like an asset).</summary>
        public SkeletonData SkeletonData
        {
            get { return skeleton.data; }
            set { skeleton.data = value; }
        }

        public string AnimationName
        {
            get { return _animationName; }
            set
            {
                if (_animationName == value)
                {
                    return;
                }
                _animationName = value;
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else
                {
                    state.SetAnimation(value, loop, true);
                }
            }
        }

        protected internal override void OnCloned(Component source)
        {
            // A clone gets its own skeleton and state over the shared data and starts the serialized
            // animation before anyone listens, as a freshly loaded skeleton does.
            skeleton = new Skeleton { data = ((SkeletonAnimation)source).skeleton.data };
            state = new AnimationState(skeleton);
            if (!string.IsNullOrEmpty(_animationName))
            {
                state.SetAnimation(_animationName, loop, false);
            }
        }

        void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }
}
