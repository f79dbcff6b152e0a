/*
 * Holds the run's shared static state (zone, zero-based level, score, souls, mode, playing flag)
 * and starts and stops a session across pages, map, player, enemies and camera. StartGame resets
 * the per-run counters and passes Loading1 and Loading2 to the loading page as callbacks. Loading1
 * builds either the map or endless mode, and Loading2 shows the in-game pages and raises
 * OnLoadNew. StopGame takes all of it down again, and UnlockLevel records progress once a level is
 * cleared.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using System;
using Firebase.Analytics;

public enum PlayMode
{
    MapMode,
    Endless
}
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public static int EnemySpeedBase = 5;

    public static int PlayerId;

    public static int Zone = 1;
    public static int Level = 0;

    [HideInInspector]
    public PlayerController PlayerController;

    [HideInInspector]
    public ProCamera2DShake Shake;
    public ButtonCountDown UltiCountDown;
    public LayerMask GroundMask;
    public static PlayMode PlayMode;
    public static int NumberOfEnermyOfWave;
    public static bool IsPlaying = false;
    public static Action OnLoadNew;
    public static int EnemyLevel;
    public static int Score;
    public static Action OnNumSoulChange;
    private static int _numSoul;

    /// <summary>
    /// Every assignment raises OnNumSoulChange, even when the value does not change, so StartGame's
    /// reset to 0 also refreshes any listeners.
    /// </summary>
    public static int NumSoul
    {
        get { return _numSoul; }
        set
        {
            _numSoul = value;
            if (OnNumSoulChange != null)
                OnNumSoulChange();
        }
    }
  
    void Awake()
    {
        Instance = this;
        // Targets are cleared here and the player is added in Start, which Unity runs after every
        // Awake in the scene, so the camera ends up following only the player.
        Camera.main.GetComponent<ProCamera2D>().CameraTargets.Clear();
        Shake = Camera.main.GetComponent<ProCamera2DShake>();
    }
    void Start()
    {
        SoundController.PlayBackgroundSound(SoundController.Instance.Menu, true);
        Camera.main.GetComponent<ProCamera2D>().CameraTargets.Add(new CameraTarget { TargetTransform = PlayerController.Instance.transform });
        this.PlayerController = PlayerController.Instance;
        UltiCountDown =
            PageManager.Instance.ControlPage.transform.GetChild(0).Find("BtnUlti").GetComponent<ButtonCountDown>();
    }

    public void StartGame(bool isNext = false)
    {
        HitControl.MaxHit = 0;
        UltiCountDown.ResetCountDown();
        if (GamePage.IsBossUpdate)
        {
            GamePage.IsBossUpdate = false;
            PageManager.Instance.GamePage.BossHp.SetActive(false);
        }
        Score = 0;
        // Moving on to the next level advances Level before loading; a retry reloads the same
        // level.
        if (isNext)
        {
            Level++;
        }
        
        Time.timeScale = 1f;
        NumberOfEnermyOfWave = 0;
        NumSoul = 0;
        IsPlaying = true;
        PageManager.Instance.LoadingPage.RunLoading(Loading1, Loading2);
        PlayerController.ChangeArmor();
        SoundController.PlayBackgroundSound(SoundController.Instance.GamePlay, true);
        // Level is zero-based, so the event name uses a one-based number: Zone 1 with Level 0 logs
        // level_1_1.
        FirebaseAnalytics.LogEvent("level", "playing", "level_" + Zone + "_" + (Level+1));
    }

    void Loading1()
    {
        GameData.ComboData.InitCombo();
        PageManager.Instance.StartPage.Hide();
        if (PlayMode == PlayMode.MapMode)
        {
            LoadMapMode();
        }
        else
        {
            EndlessControler.Instance.OpenEndless();
        }
    }

    public void LoadMapMode()
    {
        PageManager.Instance.StartGame();
        // The map is loaded with the one-based level number, which matches the analytics name.
        MapManager.Instance.LoadMap(Zone, Level + 1);
        PageManager.Instance.GamePage.ResetHpBar();
        PlayerController.gameObject.SetActive(true);
        PlayerController.Instance.InitPlayerInfor(0);
        MapManager.Instance.ResetLimit(false);
        Shake.GetComponent<ProCamera2D>().Reset(true, true, true);
        Camera.main.GetComponent<ProCamera2DNumericBoundaries>().CurrentBoundariesTrigger = null;
    }
    void Loading2()
    {
        PageManager.Instance.ControlPage.Show();
        PageManager.Instance.GamePage.Show();
        if (OnLoadNew != null)
            OnLoadNew();
    }

    public void StopGame()
    {
        if (PlayMode == PlayMode.Endless)
        {
            EndlessControler.Instance.StopEndless();
            EndlessControler.Instance.CloseEndless();
        }
        MapManager.Instance.FinishMission.gameObject.SetActive(false);
        EffectManager.Instance.DespawnAll();
        MapManager.Instance.KillTween();

        // A platform's Move child can hold riders that PlatformMoveControl parented to it, and
        // detaching them keeps those objects from being disabled with the map. The loop always
        // takes GetChild(0) because each SetParent(null) shifts the remaining children down. len
        // is read first so the loop runs once per original child.
        foreach (var p in MapManager.Instance.Platforms)
        {
            var children = p.Move;
            var len = children.childCount;
            for (int i = 0; i < len; ++i)
            {
                children.GetChild(0).SetParent(null);
            }
        }

        
        PageManager.Instance.StopGame();
        PageManager.Instance.ControlPage.Hide();
        PlayerController.gameObject.SetActive(false);
        IsPlaying = false;
        EnemyManager.Instance.DespawnAllEnemies();
        EnemyManager.Instance.DespawnAllBullets();
        ItemManager.Instance.DespawnAllItem();
        MapManager.Instance.Spawner.DespawnAll();

        if (MapManager.Instance.CurMap != null)
        {
            MapManager.Instance.CurMap.SetActive(false);
        }
        if (MapManager.Instance.CurBackground != null)
        {
            MapManager.Instance.CurBackground.SetActive(false);
        }
        MapManager.Instance.Spawner.DespawnAll();
    }

    /// <summary>
    /// Casts 10 units straight down against GroundMask and returns the hit point, or Vector3.zero
    /// when no ground lies within that range.
    /// </summary>
    public Vector3 GetGroundPosition(Vector3 raycastPosition)
    {
        var hit = Physics2D.Raycast(raycastPosition, Vector2.down, 10, GroundMask);
        if (hit.collider != null)
        {
            return hit.point;
        }
        return Vector3.zero;
    }

    public void ShakeCameraBig()
    {
        // Stopping first keeps a running shake from stacking with the new one; the argument picks
        // the shake preset by index, 0 here and 1 for the small shake.
        Shake.StopShaking();
        Shake.Shake(0);
    }

    public void ShakeCameraSmall()
    {
        Shake.StopShaking();
        Shake.Shake(1);

    }

    public void RevivePlayer()
    {
        PlayerController.Instance.gameObject.SetActive(true);
        PlayerController.Instance.InitPlayerInfor(2);
    }

    public void UnlockCamSize(float camSize)
    {
        StartCoroutine(CorouUnlockCamSize(camSize));
    }

    public void UnlockCamSizeWithReset(float camSize)
    {
        MapManager.Instance.SetToMapBoundsWithSize(camSize,true);
    }

    /// <summary>
    /// This runs on GameController, so it still completes when the scene that asked for it has
    /// deactivated itself.
    /// </summary>
    public IEnumerator CorouUnlockCamSize(float camSize)
    {
        yield return new WaitForSeconds(1f);
        MapManager.Instance.SetToMapBoundsWithSize(camSize, false);
       
    }

    public static void UnlockLevel()
    {
        // Level 9 is treated as the zone's last level: below it the next gate in this zone opens,
        // and at it the next zone opens. Zone is one-based, hence Zone-1, so Zone 2 with Level 3
        // unlocks gate (1, 4) and zone page item 4.
        if (Level < 9)
        {
            var gate = GameData.Instance.ZonePageDt.GetGateInfor(Zone-1, Level + 1);
            // A gate is unlocked only when its state is zero or below; any other state skips the
            // unlock.
            if (gate.GateState <= 0)
            {
                GameData.Instance.ZonePageDt.UnlockGate(Zone-1, Level + 1);
                PageManager.Instance.ZonePage.Items[Level + 1].SetUnlockState();
            }
        }
        else
        {
            // No zone is unlocked beyond GameData.NumZone.
            if (Zone < GameData.NumZone)
            {
                GameData.Instance.ZonePageDt.UnlockZone(Zone);
                PageManager.Instance.ZonePage.Progress.SetActive(GameData.NumZone,true);
            }
        }
    }
}
