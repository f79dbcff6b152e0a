// Stand-in for DOTween (DG.Tweening) with its Sprite, UI and TMP shortcuts: tweens advanced once a frame on scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only these four of DOTween's many eases exist here, and Evaluate gives every value it does
    /// not name the OutQuad curve.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutBack, OutCirc }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, TopDown2D, Full3D }

    public abstract class Tween
    {
        internal float _duration, _delay, _delayElapsed, _elapsed;
        internal Ease _ease = Ease.OutQuad; // DOTween's default ease
        internal int _loops = 1, _completedLoops;
        internal LoopType _loopType;
        internal bool _relative, _speedBased, _started, _active = true;
        internal TweenCallback _onComplete;
        // Captures the start (and end) values when the tween starts playing; returns the distance to cover.
        internal Func<float> _startup;
        // Writes the value at an eased position (0 = start, 1 = end; may overshoot).
        internal Action<float> _apply;

        public object target { get; internal set; }

        void Start()
        {
            _started = true;
            float distance = _startup();
            if (_speedBased)
            {
                _duration = _duration > 0 ? distance / _duration : 0;
            }
        }

        void Finish()
        {
            Evaluate(_loops - 1, 1);
            DOTween.Remove(this);
            try
            {
                _onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Host.Report(e);
            }
        }

        void Evaluate(int loop, float f)
        {
            float t = _loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f;
            _apply(_ease switch
            {
                Ease.Linear => t,
                Ease.OutBack => 1 + (t - 1) * (t - 1) * (2.70158f * (t - 1) + 1.70158f),
                Ease.OutCirc => Mathf.Sqrt(1 - (t - 1) * (t - 1)),
                _ => -t * (t - 2),
            });
        }

        internal void Step(float dt)
        {
            if (target is UnityEngine.Object o && o == null)
            {
                DOTween.Remove(this);
                return;
            }
            if (!_started)
            {
                _delayElapsed += dt;
                if (_delayElapsed < _delay)
                {
                    return;
                }
                dt = _delayElapsed - _delay;
                Start();
            }
            _elapsed += dt;
            while (_elapsed >= _duration)
            {
                if (_loops != -1 && _completedLoops >= _loops - 1)
                {
                    Finish();
                    return;
                }
                if (_duration <= 0)
                {
                    // An endless tween with nothing to cover stays at its end.
                    _elapsed = 0;
                    break;
                }
                _elapsed -= _duration;
                _completedLoops++;
            }
            Evaluate(_completedLoops, _duration > 0 ? _elapsed / _duration : 1);
        }
    }

    public class Tweener : Tween
    {
    }

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        public T2 endValue;
        public TPlugOptions plugOptions;
    }

    public struct PathOptions
    {
        public bool isClosedPath;
    }

    /// <summary>A linear path: the tween's start position, the waypoints, and the start again when closed.</summary>
    public class Path
    {
        public Vector3[] wps;
        readonly List<Vector3> _points = new List<Vector3>();
        float[] _ends;

        public Path(Vector3[] waypoints)
        {
            wps = waypoints;
        }

        public float length { get; private set; }

        internal float Setup(Vector3 start, bool closed)
        {
            _points.Clear();
            _points.Add(start);
            _points.AddRange(wps);
            if (closed)
            {
                _points.Add(start);
            }
            _ends = new float[_points.Count];
            for (int i = 1; i < _ends.Length; i++)
            {
                _ends[i] = _ends[i - 1] + Vector3.Distance(_points[i - 1], _points[i]);
            }
            return length = _ends[_ends.Length - 1];
        }

        internal Vector3 At(float f)
        {
            float d = f * length;
            int i = 1;
            while (i < _ends.Length - 1 && _ends[i] < d)
            {
                i++;
            }
            float segment = _ends[i] - _ends[i - 1];
            return _points[i - 1] + (_points[i] - _points[i - 1]) * (segment > 0 ? (d - _ends[i - 1]) / segment : 1);
        }
    }

    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }

    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();

        static DOTween()
        {
            // Tweens advance in Host.LateTick, after every script's LateUpdate of the frame,
            // whereas DOTween's default update type advances them during the Update phase.
            Host.LateTick += Update;
            Host.Cleared += () =>
            {
                foreach (var t in _tweens)
                {
                    t._active = false;
                }
                _tweens.Clear();
            };
        }

        static void Update()
        {
            foreach (var t in _tweens.ToArray())
            {
                if (t._active)
                {
                    t.Step(Time.deltaTime);
                }
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            _tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            t._active = false;
            _tweens.Remove(t);
        }

        /// <summary>Kills every tween of the target where it stands.</summary>
        public static void Kill(object target)
        {
            foreach (var t in _tweens.ToArray())
            {
                if (t.target == target)
                {
                    Remove(t);
                }
            }
        }

        /// <summary>A tween with no target that feeds startValue → endValue to the setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Make(null, duration, () => new[] { startValue }, a => setter(a[0]), endValue);
        }

        // A value tween over a few float channels; the setter gets start + (end - start) * eased position.
        internal static Tweener Make(object target, float duration, DOGetter<float[]> getter, DOSetter<float[]> setter, params float[] end)
        {
            var t = new Tweener { target = target, _duration = duration };
            float[] a = null, b = null;
            t._startup = () =>
            {
                a = getter();
                b = new float[a.Length];
                float d = 0;
                for (int i = 0; i < a.Length; i++)
                {
                    b[i] = t._relative ? a[i] + end[i] : end[i];
                    d += (b[i] - a[i]) * (b[i] - a[i]);
                }
                return Mathf.Sqrt(d);
            };
            t._apply = e =>
            {
                var v = new float[a.Length];
                for (int i = 0; i < a.Length; i++)
                {
                    v[i] = a[i] + (b[i] - a[i]) * e;
                }
                setter(v);
            };
            return Add(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t._delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t._ease = ease;
            return t;
        }

        /// <summary>The duration argument becomes a speed in units per second.</summary>
        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            t._speedBased = true;
            return t;
        }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t._loops = loops;
            t._loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t._relative = isRelative;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t._onComplete = action;
            return t;
        }

        /// <summary>
        /// Only the closed flag is kept, whereas DOTween's SetOptions for path tweens also takes
        /// position and rotation axis locks.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath)
        {
            t.plugOptions.isClosedPath = closePath;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float[] V(Vector3 v) => new[] { v.x, v.y, v.z };
        static Vector3 V(float[] a) => new Vector3(a[0], a[1], a[2]);
        static float[] C(Color c) => new[] { c.r, c.g, c.b, c.a };
        static Color C(float[] a) => new Color(a[0], a[1], a[2], a[3]);

        // snapping (rounding to whole units) is never asked for by the game, so it is ignored.
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(t, duration, () => V(t.position), a => t.position = V(a), V(endValue));
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) => DOMoveAxis(t, Vector3.right, endValue, duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) => DOMoveAxis(t, Vector3.up, endValue, duration);

        // Moves the position along one axis only.
        static Tweener DOMoveAxis(Transform t, Vector3 axis, float endValue, float duration)
        {
            return DOTween.Make(t, duration, () => new[] { Vector2.Dot(t.position, axis) }, a => t.position += axis * (a[0] - Vector2.Dot(t.position, axis)), endValue);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return DOTween.Make(t, duration, () => V(t.localScale), a => t.localScale = V(a), endValue, endValue, endValue);
        }

        /// <summary>Moves along the waypoints from the current position (linear segments; the path type and mode are not used).</summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            var tween = new TweenerCore<Vector3, Path, PathOptions> { target = t, _duration = duration, endValue = new Path(path) };
            tween._startup = () => tween.endValue.Setup(t.position, tween.plugOptions.isClosedPath);
            tween._apply = e => t.position = tween.endValue.At(e);
            return DOTween.Add(tween);
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
        {
            return DOTween.Make(t, duration, () => new[] { t.anchoredPosition.y }, a => t.anchoredPosition = new Vector2(t.anchoredPosition.x, a[0]), endValue);
        }

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        {
            return DOTween.Make(g, duration, () => new[] { g.alpha }, a => g.alpha = a[0], endValue);
        }

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            return DOTween.Make(r, duration, () => C(r.color), a => r.color = C(a), C(endValue));
        }

        public static Tweener DOColor(this TMPro.TextMeshPro text, Color endValue, float duration)
        {
            return DOTween.Make(text, duration, () => C(text.color), a => text.color = C(a), C(endValue));
        }

        public static Tweener DOColor(this Material m, Color endValue, float duration)
        {
            return DOTween.Make(m, duration, () => C(m.color), a => m.color = C(a), C(endValue));
        }

        public static Tweener DOColor(this Material m, Color endValue, string property, float duration)
        {
            return DOTween.Make(m, duration, () => C(m.GetColor(property)), a => m.SetColor(property, C(a)), C(endValue));
        }

        public static Tweener DOFade(this Material m, float endValue, float duration)
        {
            return DOTween.Make(m, duration, () => new[] { m.color.a }, a =>
            {
                var c = m.color;
                c.a = a[0];
                m.color = c;
            }, endValue);
        }

        // The game never kills a tween to its end, so complete is not read.
        public static void DOKill(this Component target, bool complete = false) => DOTween.Kill(target);

        public static void DOKill(this Material target, bool complete = false) => DOTween.Kill(target);
    }
}
