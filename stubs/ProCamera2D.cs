// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): data holders for the camera's targets
// and numeric boundaries, and trigger areas that report a target entering; shakes draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class CameraTarget
    {
        public Transform TargetTransform;
    }

    public class ProCamera2D : MonoBehaviour
    {
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        // The stand-in draws nothing, so the camera follows no target: the game reads only its z
        // and the boundary values.
        public void Reset(bool centerOnTargets, bool resetSize, bool resetExtensions)
        {
        }
    }

    // A shake only moves the rendered view, which the stand-in does not draw.
    public class ProCamera2DShake : MonoBehaviour
    {
        public void Shake(int presetIndex)
        {
        }

        public void StopShaking()
        {
        }
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public bool UseTopBoundary, UseBottomBoundary, UseLeftBoundary, UseRightBoundary;
        public float TopBoundary, BottomBoundary, LeftBoundary, RightBoundary;
        public ProCamera2DTriggerBoundaries CurrentBoundariesTrigger;
    }

    /// <summary>
    /// Boundaries (relative to this object) handed to the camera by its listeners when a camera
    /// target enters the area of Size centred on this object.
    /// </summary>
    public class ProCamera2DTriggerBoundaries : MonoBehaviour
    {
        public float TopBoundary, BottomBoundary, LeftBoundary, RightBoundary;
        public Vector2 Size = new Vector2(10, 10);
        public Action OnEnteredTrigger;
        bool _inside;

        protected internal override void OnCloned(Component source)
        {
            OnEnteredTrigger = null;
            _inside = false;
        }

        void OnDisable() => _inside = false;

        void Update()
        {
            var cam = Camera.main?.GetComponent<ProCamera2D>();
            var inside = false;
            if (cam != null)
            {
                foreach (var t in cam.CameraTargets)
                {
                    if (t.TargetTransform != null)
                    {
                        var d = (Vector2)(t.TargetTransform.position - transform.position);
                        inside |= Mathf.Abs(d.x) <= Size.x / 2 && Mathf.Abs(d.y) <= Size.y / 2;
                    }
                }
            }
            var was = _inside;
            _inside = inside;
            if (inside && !was)
            {
                OnEnteredTrigger?.Invoke();
            }
        }
    }

    public class ProCamera2DTriggerZoom : MonoBehaviour
    {
        public float TargetZoom;
    }
}
