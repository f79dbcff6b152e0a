// Stand-in for Unity's rendering, animation, audio, camera, input, Application and Resources: data only, nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps rendering, animation and input as plain state. A Material maps property names to
    /// colors, and a cloned Renderer or Animator gets its own copy of the source's material or
    /// state table. An Animator counts Time.deltaTime and sends its state's end message once.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color> { ["_Color"] = Color.white };

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            _colors = new Dictionary<string, Color>(source._colors);
            mainTextureOffset = source.mainTextureOffset;
        }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Vector2 mainTextureOffset { get; set; }

        public void SetColor(string property, Color value) => _colors[property] = value;

        public Color GetColor(string property) => _colors.TryGetValue(property, out var c) ? c : default;
    }

    public class Renderer : Component
    {
        private Material _material;

        public bool enabled { get; set; } = true;

        // Each renderer owns its own copy, as reading Renderer.material does in Unity.
        public Material material
        {
            get => _material ??= new Material { name = name };
            set => _material = value;
        }

        protected internal override void OnCloned(Component source)
        {
            var m = ((Renderer)source)._material;
            _material = m == null ? null : new Material(m);
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(string name) => new Sprite { name = name };
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
    }

    public struct AnimatorStateInfo
    {
        private readonly string _name;

        public AnimatorStateInfo(string name) => _name = name;

        public bool IsName(string name) => _name == name;
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, (float Length, string Event)> _states = new Dictionary<string, (float, string)>();
        private float _time;
        private bool _ended;

        public string CurrentState { get; private set; }

        // Host side: declares a state's length and the method its end event calls.
        public void AddState(string name, float length, string eventMethod = null) => _states[name] = (length, eventMethod);

        public void Play(string stateName)
        {
            CurrentState = stateName;
            _time = 0;
            _ended = false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(CurrentState);

        private float Length => CurrentState != null && _states.TryGetValue(CurrentState, out var s) ? s.Length : 0;

        protected internal override void EngineTick()
        {
            if (CurrentState == null || _ended)
            {
                return;
            }
            _time += Time.deltaTime;
            if (_time >= Length)
            {
                _ended = true;
                if (_states.TryGetValue(CurrentState, out var s) && s.Event != null)
                {
                    gameObject.SendMessage(s.Event);
                }
            }
        }

        protected internal override void OnCloned(Component source)
        {
            _states = new Dictionary<string, (float, string)>(((Animator)source)._states);
        }
    }

    public class ParticleSystem : Component
    {
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void Clear() => particleCount = 0;

        public void Emit(int count) => particleCount += count;
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {

        public static Camera main
        {
            get
            {
                var cams = Host.Active<Camera>().ToList();
                // Falls back to the first active camera when none is tagged MainCamera, unlike
                // Unity, which then gives null.
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
        }
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
        OSXPlayer,
        WindowsEditor,
    }

    public static class Application
    {
        public static string identifier => "com.example.game";
        /// <summary>
        /// Always reports Android, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>
        /// Only prints the link, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.TapFrame == Time.frameCount;

        /// <summary>
        /// Only Horizontal has a value; Vertical and every other axis give 0 here, whereas Unity
        /// reads its defined axes.
        /// </summary>
        public static float GetAxisRaw(string axis) => axis == "Horizontal" ? Host.Horizontal : 0;
    }

    public class TextAsset : Object
    {
        public string text { get; set; }
    }

    public static class Resources
    {
        // Reads <output>/Resources/<path>.json or .txt; null when missing.
        public static T Load<T>(string path) where T : Object
        {
            var root = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var file = new[] { ".json", ".txt" }.Select(e => root + e).FirstOrDefault(File.Exists);
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
        }
    }
}
