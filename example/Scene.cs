// Builds what the game's Unity scene holds: its objects, their components and the references an
// editor scene would keep (private serialized fields set by reflection, as Unity's loader does),
// the prefabs, and blank placeholder art. Each part of the game adds its objects in its own file.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Com.LuisPedroFonseca.ProCamera2D;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scene
{
    public const int GroundLayer = 8, PlayerLayer = 9, EnemyLayer = 10;
    public static GameObject Canvas, Camera, Prefabs;
    public static GameController Game;
    public static PageManager Pages;
    public static PlayerController Player;

    public static void Build()
    {
        Host.Reset();
        ResetStatics();
        Host.Loading = true;
        Prefabs = new GameObject("Prefabs") { IsPrefab = true };
        Camera = new GameObject("Main Camera", typeof(UnityEngine.Camera), typeof(ProCamera2D), typeof(ProCamera2DShake), typeof(ProCamera2DNumericBoundaries)) { tag = "MainCamera" };
        Camera.transform.position = new Vector3(0, 0, -10);
        Canvas = Ui("Canvas", null);
        Game = new GameObject("GameController").AddComponent<GameController>();
        Game.GroundMask = 1 << GroundLayer;
        new GameObject("UnityIap").AddComponent<UnityIap>();
        var sound = new GameObject("SoundController", typeof(AudioSource), typeof(AudioSource)).AddComponent<SoundController>();
        sound.EffectSource = sound.GetComponents<AudioSource>()[0];
        sound.BackgroundSource = sound.GetComponents<AudioSource>()[1];
        BuildPages();
        BuildPlayer();
        BuildEnemies();
        BuildLevels();
        BuildEndless();
        Host.LoadScene();
    }

    static partial void BuildPages();
    static partial void BuildPlayer();
    static partial void BuildEnemies();
    static partial void BuildLevels();
    static partial void BuildEndless();
    static partial void LookPlayer(StringBuilder s);
    static partial void LookEnemies(StringBuilder s);

    /// <summary>
    /// The player and each live enemy, for the look command.
    /// </summary>
    public static void LookActors(StringBuilder s)
    {
        LookPlayer(s);
        LookEnemies(s);
    }

    /// <summary>
    /// Unity reloads the scripts at each start, so every static of the game begins at its initial
    /// value; a scene built again in the same process does the same here.
    /// </summary>
    static void ResetStatics()
    {
        foreach (var type in typeof(GameController).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            // Reflection's Invoke does not run a type initializer again; a call emitted in IL does.
            if (type.TypeInitializer != null)
            {
                var cctor = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
                var il = cctor.GetILGenerator();
                il.Emit(System.Reflection.Emit.OpCodes.Call, type.TypeInitializer);
                il.Emit(System.Reflection.Emit.OpCodes.Ret);
                cctor.Invoke(null, null);
            }
        }
    }

    /// <summary>
    /// A scene object under parent with the given components.
    /// </summary>
    public static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// An asset outside the scene: it never runs; the pools and Instantiate make its clones.
    /// </summary>
    public static GameObject Prefab(string name, params Type[] components) => Obj(name, Prefabs.transform, components);

    public static GameObject Ui(string name, Transform parent, params Type[] components) => Obj(name, parent, new[] { typeof(RectTransform) }.Concat(components).ToArray());

    public static Text Text(Transform parent, string name, string text = "")
    {
        var t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Button Button(Transform parent, string name, UnityAction onClick)
    {
        var b = Ui(name, parent).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// Sets a field as the editor's serialized scene would, private ones included.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        var f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        for (var t = target.GetType().BaseType; f == null; t = t.BaseType)
        {
            f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
        f.SetValue(target, value);
    }

    public static Spine.Animation Clip(string name, float duration, params (float, string)[] events) => new Spine.Animation(name, duration, events);

    /// <summary>
    /// A placeholder skeleton: each animation (Clip) a name, a duration and its timed events.
    /// </summary>
    public static SkeletonAnimation Skeleton(GameObject go, params Spine.Animation[] animations)
    {
        var s = go.AddComponent<SkeletonAnimation>();
        s.SkeletonData = Spine.SkeletonData.Make(animations);
        return s;
    }
}
