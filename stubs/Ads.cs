// Stand-in for the game's ad service (API) and its Android ad plugin (UnityEngine.AndroidJavaClass): calls print themselves;
// a video reports its end only to the object whose click asked for it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class API
{
    public static void ShowBanner() => Console.WriteLine("ads: ShowBanner");

    public static void HideBanner() => Console.WriteLine("ads: HideBanner");

    // The stand-in always has a video ready.
    public static bool CheckHasVideo() => true;

    // The interstitial closes at once.
    public static void ShowFull(Action onClosed)
    {
        Console.WriteLine("ads: ShowFull");
        onClosed?.Invoke();
    }
}

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        const float VideoLength = 1;
        static readonly List<(float End, GameObject Asker)> _videos = new List<(float, GameObject)>();
        readonly string _className;

        public AndroidJavaClass(string className)
        {
            _className = className;
        }

        public void CallStatic(string method, params object[] args)
        {
            Console.WriteLine($"android: {_className}.{method}");
            if (method == "onShowVideo")
            {
                if (_videos.Count == 0)
                {
                    Host.LateTick += Tick;
                    Host.Cleared += Clear;
                }
                _videos.Add((Time.unscaledTime + VideoLength, Host.Clicked));
            }
        }

        // The stand-in holds no native reference to release.
        public void Dispose()
        {
        }

        // A finished video is reported as the plugin does: "OnWatchVideoComplete" to the object whose click
        // (OnMouseDown) asked for it, if it is still active; a video started from a button gets no reply.
        static void Tick()
        {
            while (_videos.Count > 0 && _videos[0].End <= Time.unscaledTime + 1e-4f)
            {
                var asker = _videos[0].Asker;
                _videos.RemoveAt(0);
                if (asker != null && asker.activeInHierarchy)
                {
                    asker.SendMessage("OnWatchVideoComplete");
                }
            }
            if (_videos.Count == 0)
            {
                Clear();
            }
        }

        static void Clear()
        {
            _videos.Clear();
            Host.LateTick -= Tick;
            Host.Cleared -= Clear;
        }
    }
}
