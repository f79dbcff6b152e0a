/*
 * Runs one combat scene. When the player enters TriggerBoundaries, the scene limits the camera to
 * its area and spawns its fight waves in order, waiting for each wave to be cleared before
 * starting the next. InitData first copies the boundaries, zoom and position from SceneInfor, and
 * the camera bounds are these boundaries offset by the scene's position. After the last wave it
 * clears CurScene, asks GameController to restore the camera after a delay, and deactivates
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;


public class SceneInforObj : MonoBehaviour
{
    /// <summary>
    /// Set on every entry into the trigger, even for a scene that has already spawned, and reset to
    /// null once the waves are finished.
    /// </summary>
    public static SceneInforObj
        CurScene;

    /// <summary>
    /// Holds the camera transform's z position read when spawning starts, which is later passed to
    /// GameController.UnlockCamSize.
    /// </summary>
    private float _camSize;
    public List<Enemy> Enemies;
    public SceneInfor SceneInfor;
    public ProCamera2DTriggerBoundaries TriggerBoundaries;
    public ProCamera2DTriggerZoom TriggerZoom;
    public int WaveIndex;
    public bool IsSpawned;
    public LayerMask GroundCheck;

    /// <summary>
    /// Each re-enable allows the scene to spawn again.
    /// </summary>
    void OnEnable()
    {
        IsSpawned = false;
    }

    void Start()
    {
        TriggerBoundaries.OnEnteredTrigger += StartSpawn;
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// IsSpawned is cleared here as well as in OnEnable because OnEnable does not run again on an
    /// object that is already active.
    /// </summary>
    public void ResetScene()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        IsSpawned = false;
    }
    public void KillWave()
    {
        foreach (var e in Enemies)
        {
            // Enemies that have been destroyed compare equal to null and are skipped.
            if (e != null)
                e.KillEnemy();
        }
    }

    public void InitData()
    {
        // These values are offsets from the scene's position: a Left of -8 with the scene at x 100
        // later gives a camera left bound of 92.
        TriggerBoundaries.TopBoundary = SceneInfor.Top;
        TriggerBoundaries.BottomBoundary = SceneInfor.Bottom;
        TriggerBoundaries.LeftBoundary = SceneInfor.Left;
        TriggerBoundaries.RightBoundary = SceneInfor.Right;
        TriggerZoom.TargetZoom = SceneInfor.TargetZoom;
        transform.position = SceneInfor.Position;
    }

    public float GetCamSize()
    {
        return _camSize;
    }
    
    private void StartSpawn()
    {
        CurScene = this;
        // The guard keeps the waves from restarting when the player re-enters the trigger.
        if (IsSpawned)
            return;
        _camSize = Camera.main.GetComponent<ProCamera2D>().transform.position.z;
       
        IsSpawned = true;
        WaveIndex = 0;
        Enemies.Clear();
        StartCoroutine(Spawn());
        MapManager.Instance.UpdateLimitPos();
        MapManager.Instance.ProCamBounds.LeftBoundary = TriggerBoundaries.LeftBoundary + transform.position.x;
        MapManager.Instance.ProCamBounds.RightBoundary = TriggerBoundaries.RightBoundary + transform.position.x;
        MapManager.Instance.ProCamBounds.TopBoundary = TriggerBoundaries.TopBoundary + transform.position.y;
        MapManager.Instance.ProCamBounds.BottomBoundary = TriggerBoundaries.BottomBoundary + transform.position.y;
        MapManager.Instance.ResetBounds();
    }

    private IEnumerator Spawn()
    {
        PageManager.Instance.GamePage.FightNotify.RunAnimation();
        yield return new WaitForSeconds(0.2f);
        // Only waves of type Fight spawn anything; waves of other types are skipped.
        var waves = SceneInfor.Waves;
        var length = SceneInfor.Waves.Count;
        for (var i = 0; i < length; i++)
        {
            if (waves[i].Type == WaveType.Fight)
            {
                if (waves[i].IsBossWave)
                {
                    GamePage.IsBossUpdate = true;
                    PageManager.Instance.GamePage.BossHp.SetActive(true);
                    PageManager.Instance.GamePage.ResetHpBarBoss(1);
                    var enemies = waves[i].Enemies;
                    int numberOfEnemies = enemies.Count;
                    // The whole wave's count is added before any enemy spawns, so an early kill
                    // during the staggered spawns cannot drop the counter to zero and end the wave
                    // early.
                    GameController.NumberOfEnermyOfWave += numberOfEnemies;
                    for (int j = 0; j < numberOfEnemies; j++)
                    {
                        SoundController.PlaySoundEffect(SoundController.Instance.EnemyAppear);
                        var e = EnemyManager.Instance.SpawnBoss((int) enemies[j].Type).GetComponent<Enemy>();
                        e.transform.position = transform.position + enemies[j].Position;
                        // Bosses are parented under EnemyManager, and StartBoss runs only after
                        // the boss is placed.
                        e.transform.SetParent(EnemyManager.Instance.transform);
                        Enemies.Add(e);
                        var hit = Physics2D.Raycast(e.transform.position, Vector2.down, 10, GroundCheck);
                        if (hit.collider != null)
                        {
                            EffectManager.Instance.SpawnAppearEffectEnemy(enemies[j].Type, hit.point);
                        }
                        e.GetComponent<BossController>().StartBoss();
                        yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));
                    }
                    // The next wave starts only once NumberOfEnermyOfWave is zero or below.
                    yield return new WaitUntil(() => GameController.NumberOfEnermyOfWave <= 0);
                    Enemies.Clear();
                }
                else
                {
                    var enemies = waves[i].Enemies;
                    int numberOfEnemies = enemies.Count;
                    GameController.NumberOfEnermyOfWave += numberOfEnemies;
                    for (int j = 0; j < numberOfEnemies; j++)
                    {
                        SoundController.PlaySoundEffect(SoundController.Instance.EnemyAppear);
                        var e = EnemyManager.Instance.SpawnEnemy((int)enemies[j].Type).GetComponent<Enemy>();
                        e.transform.position = transform.position + enemies[j].Position;
                        e.UpdateFacing();
                        Enemies.Add(e);
                        // With ground found within 10 units and an UpDistance larger than 0.1 in
                        // size, the enemy sits that far above the hit point: a hit at y 2 with
                        // UpDistance 3 gives y 5, with z set to 0. Otherwise the enemy keeps its
                        // offset spawn position.
                        var hit =Physics2D.Raycast(e.transform.position, Vector2.down, 10, GroundCheck);
                        if (hit.collider != null)
                        {
                            EffectManager.Instance.SpawnAppearEffectEnemy(enemies[j].Type, hit.point);
                            if (System.Math.Abs(e.UpDistance) > 0.1f)
                            {
                                e.transform.position = new Vector3(hit.point.x, hit.point.y + e.UpDistance);
                              
                            }
                            else
                            {
                                e.transform.position = transform.position + enemies[j].Position;
                            }
                        }
                        else
                        {
                            e.transform.position = transform.position + enemies[j].Position;
                        }
                        // Spawns within a wave are spaced 0.1 to 0.5 seconds apart.
                        yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));
                    }
                    yield return new WaitUntil(() => GameController.NumberOfEnermyOfWave <= 0);
                    Enemies.Clear();
                }
            }
        }
        yield return null;
        CurScene = null;
        // The camera restore runs as a coroutine on GameController, so deactivating this object on
        // the next line does not cancel it.
        GameController.Instance.UnlockCamSize(_camSize);
        gameObject.SetActive(false);
    }
}
