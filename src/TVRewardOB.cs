/*
 * TV prop that highlights while something is inside its trigger and, when clicked, asks the
 * Android side to show a video. OnWatchVideoComplete then drops 15 to 20 coins, once per enable.
 */
using UnityEngine.SceneManagement;
using System;

using UnityEngine;
using Firebase.Analytics;

public class TVRewardOB : MonoBehaviour {
    [SerializeField] private Animator _ani;
    public string ActiveName, DeactiveName, NormalName;
    private bool _watched = false, _actived = false;

    /// <summary>
    /// Each enable restores the normal animation and allows one more reward.
    /// </summary>
    void OnEnable()
    {
        _ani.Play(NormalName);
        _watched = false;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (_watched)
        {
            return;
        }
        _ani.Play(ActiveName);
        _actived = true;
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (_watched)
        {
            return;
        }
        _ani.Play(DeactiveName);
        _actived = false;
    }

    void OnMouseDown()
    {
        // Only in range; the reward clears _actived, and entering no longer sets it once watched.
        if (!_actived)
        {
            return;
        }
        // The using block releases the Java class reference once the static call returns.
        using (AndroidJavaClass ShadowSti = new AndroidJavaClass("com.brametro.musicgame.ShadowSti"))
        {
            ShadowSti.CallStatic("onShowVideo");
        }
    }

    void OnWatchVideoComplete()
    {
        // A second video asked for while the first played pays nothing more.
        if (_watched)
        {
            return;
        }
        _watched = true;
        _ani.Play(DeactiveName);
        _actived = false;
        // Integer Random.Range leaves out its upper bound, so the total is 15 to 20 and 1 to 4 of
        // those coins are the first kind: a total of 17 with 3 of the first kind gives 14 of the
        // second.
        var numberOfCoinsDrop = UnityEngine.Random.Range(15, 21);
        var typeCoin1 = UnityEngine.Random.Range(1, 5);
        var typeCoin2 = numberOfCoinsDrop - typeCoin1;
        // Coins appear 1.5 units above the TV.
        var spawnCoinPos = transform.position + Vector3.up * 1.5f;
        for (int i = 0; i < typeCoin1; i++)
        {
            ItemManager.Instance.SpawnCoin1().Init2(spawnCoinPos);
        }
        for (int i = 0; i < typeCoin2; i++)
        {
            ItemManager.Instance.SpawnCoin2().Init2(spawnCoinPos);
        }
        FirebaseAnalytics.LogEvent("use_ads", "video_ads", "tv_reward");
    }
}
