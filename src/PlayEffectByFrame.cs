/*
 * Spawns effect objects at chosen frames of a Spine animation. Play flattens every configured
 * frame that has an object into a queue entry, timed at Frame divided by FPS. Update compares
 * pending entries with the SkeletonAnimation's current animation name and track 0 time, and spawns
 * at most one due entry per frame. Play runs on enable when playOnEnable is set and again each
 * time the skeleton's state raises Start, rebuilding the queue each time.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class PlayEffectByFrame : MonoBehaviour
{
    public delegate void OnSpawn(GameObject fx);
    /// <summary>
    /// Converts frame numbers to seconds; at 60, frame 30 means 0.5 s of track time.
    /// </summary>
    public static int FPS = 60;
    // spine
    [System.Serializable]
    public class EffectData
    {
        public string EffectName = "Effect";
        [SpineAnimation] public string clip;
        public List<FrameData> frames;
    }

    [System.Serializable]
    public class FrameData
    {
        public int Frame;
        public GameObject FxObj;
        public Transform Parent;
        public bool SetEffectIsChild;
        public bool UsePool;
    }

    public class QueueAction
    {
        [SpineAnimation] public string Clip;
        public float Time;
        public GameObject FxObj;
        public Transform Parent;
        public bool SetEffectIsChild;
        public bool UsePool;
        public bool IsCreated;

    }

    public List<EffectData> effects;
    public SkeletonAnimation ani;
    public bool playOnEnable = true;
    public List<Spine.Animation> aniName;
    private List<QueueAction> _queue;
    private bool _isPlayEffect;

    [MethodButton("UpdateEffect")]
    public int CallUpdateEffect;

    private void OnEnable()
    {
        if (playOnEnable)
        {
            Play();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        aniName = ani.skeleton.data.Animations.Items.ToList();
        InitEvent();
    }

    public void InitEvent()
    {
        // Handlers are added only once this runs in Start, and each call to InitEvent adds one
        // more handler.
        ani.state.Start += entry =>
        {
            Play();
        };
    }

    public void Play()
    {
        // A new list discards entries not yet spawned, so a restarted animation re-arms all of its
        // effects.
        _queue = new List<QueueAction>();

        for (int i = 0; i < effects.Count; i++)
        {
            for (int j = 0; j < effects[i].frames.Count; j++)
            {
                if (effects[i].frames[j].FxObj == null) continue;
                QueueAction item = new QueueAction();
                item.Clip = effects[i].clip;
                // Multiplying by 1f forces float division; with FPS 60, Frame 15 gives 0.25 s.
                item.Time = (effects[i].frames[j].Frame * 1f) / FPS;
                item.FxObj = effects[i].frames[j].FxObj;
                item.Parent = effects[i].frames[j].Parent;
                item.SetEffectIsChild = effects[i].frames[j].SetEffectIsChild;
                item.UsePool = effects[i].frames[j].UsePool;
                item.IsCreated = false;
                _queue.Add(item);
            }
        }

        _isPlayEffect = true;
    }

    void Update()
    {
        if (!_isPlayEffect) return;
        for (int i = 0; i < _queue.Count; i++)
        {
            QueueAction item = _queue[i];
            // An entry fires only while its clip is the current AnimationName and track 0 has
            // played at least its time. Entries for other clips wait in the queue.
            if (item.Clip == ani.AnimationName && !item.IsCreated && item.Time <= ani.state.GetCurrent(0).TrackTime)
            {
                // Stepping i back keeps the index valid after removal, and the break below limits
                // spawning to one effect per Update. Entries due on the same frame therefore spawn
                // on consecutive frames.
                _queue.RemoveAt(i);
                i--;
                item.IsCreated = true;
                Transform effect;
                if (item.UsePool)
                {
                    effect = EffectManager.Instance.Spawner.Spawn(item.FxObj);
                }
                else
                {
                    effect = Instantiate(item.FxObj).transform;
                }
                if (item.SetEffectIsChild) effect.SetParent(item.Parent);
                // A negative world x scale means the parent is mirrored, so the effect is turned
                // 180 degrees about y.
                if (item.Parent.lossyScale.x < 0)
                {
                    effect.localEulerAngles = new Vector3(0, 180, 0);
                }
                else
                {
                    effect.localEulerAngles = new Vector3(0, 0, 0);
                }

                // Position always comes from Parent, even when the effect was not parented to it.
                // Scale is reset locally, so a parented effect still takes on its parent's scale.
                effect.position = item.Parent.transform.position;
                effect.localScale = Vector3.one;
                break;
            }
        }
    }

    /// <summary>
    /// Removes frames with no object, then removes effects left with no frames. The decrements keep
    /// each loop on the element that shifted into the removed slot.
    /// </summary>
    public void UpdateEffect()
    {
        for (int i = 0; i < effects.Count; i++)
        {
            for (int j = 0; j < effects[i].frames.Count; j++)
            {
                if (effects[i].frames[j].FxObj == null)
                {
                    effects[i].frames.Remove(effects[i].frames[j]);
                    j--;
                }
            }

            if (effects[i].frames.Count == 0)
            {
                effects.Remove(effects[i]);
                i--;
            }
        }
    }
    private void OnDestroy()
    {
        // Stops Update from spawning and clears the object references held by the frames.
        _isPlayEffect = false;
        for (int i = 0; i < effects.Count; i++)
        {
            for (int j = 0; j < effects[i].frames.Count; j++)
            {
                effects[i].frames[j].FxObj = null;
            }
        }
    }
}
