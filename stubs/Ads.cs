// Stand-in for the game's ad service (API) and its Android ad plugin (UnityEngine.AndroidJavaClass): calls print themselves.
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class AndroidJavaClass
    {
        const float VideoLength = 1;
        static readonly List<float> _videoEnds = new List<float>();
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
                if (_videoEnds.Count == 0)
                {
                    Host.LateTick += Tick;
                    Host.Cleared += Clear;
                }
                _videoEnds.Add(Time.unscaledTime + VideoLength);
            }
        }

        // A finished video is reported as the plugin does: "OnWatchVideoComplete" to every active object whose scripts have it.
        static void Tick()
        {
            while (_videoEnds.Count > 0 && _videoEnds[0] <= Time.unscaledTime + 1e-4f)
            {
                _videoEnds.RemoveAt(0);
                var targets = Host.Active<MonoBehaviour>().Where(m => Host.FindMethod(m.GetType(), "OnWatchVideoComplete") != null)
                    .Select(m => m.gameObject).Distinct().ToList();
                foreach (var go in targets)
                {
                    go.SendMessage("OnWatchVideoComplete");
                }
            }
            if (_videoEnds.Count == 0)
            {
                Clear();
            }
        }

        static void Clear()
        {
            _videoEnds.Clear();
            Host.LateTick -= Tick;
            Host.Cleared -= Clear;
        }
    }
}
