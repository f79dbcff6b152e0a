/*
 * Runs an endless wave mode. A lazily created singleton places the player and camera at this
 * object and fences a 12-unit-wide arena, and then a coroutine loops forever, spawning waves of
 * one or two random enemies. Each wave waits until the shared GameController.NumberOfEnermyOfWave
 * count drops to zero, then tweens the background colours and texture offset before the next wave
 * begins. StopEndless halts the loop, while CloseEndless only hides the group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class EndlessControler : MonoBehaviour
{
    public LayerMask GroundCheck;
    static EndlessControler _instance;
    public SpriteRenderer BgColor1;
    public SpriteRenderer BgColor2;
    public GameObject Group;
    public static EndlessControler Instance
    {
        // Instantiated from PageManager's prefab on first access when nothing is stored yet; Awake
        // does not assign _instance, so a copy already placed in a scene is not picked up here.
        get
        {
            if (_instance == null)
            {
                _instance = Instantiate(PageManager.Instance.EndLessPrefab).GetComponent<EndlessControler>();
            }
            return _instance;
        }
    }
    public EndlessBackgroundController BgController;
    public TextMeshPro TxtWave;
    public InviromentControl InviromentControl;
    public MeshRenderer BgMeshRender;
    [MethodButton("EndlessNextWave")]
    public int CallNextWaveBg;
    private void Awake()
    {
        // Hides the wave label and the whole group so the mode stays invisible until OpenEndless
        // is called.
        if (TxtWave.gameObject.activeInHierarchy)
        {
            TxtWave.gameObject.SetActive(false);
        }
        if (Group.activeInHierarchy)
        {
            Group.SetActive(false);
        }
    }
    public void OpenEndless()
    {
        if (!Group.activeInHierarchy)
            Group.SetActive(true);
        StartEndless();
    }
    /// <summary>
    /// Camera bounds are set first because the limit walls and the player's limit positions are
    /// copied from them, and the camera reset comes after the bounds. For example, with this object
    /// at x = 20 the arena spans 14 to 26.
    /// </summary>
    public void StartEndless()
    {
        BgController.gameObject.SetActive(true);
        PlayerController.Instance.transform.position = transform.position;
        PlayerController.Instance.InitPlayerInfor();
        PlayerController.Instance.gameObject.SetActive(true);
        MapManager.Instance.ProCam.transform.position = new Vector3(transform.position.x, transform.position.y, MapManager.Instance.ProCam.transform.position.z);
        MapManager.Instance.ProCamBounds.TopBoundary = 100;
        MapManager.Instance.ProCamBounds.BottomBoundary = 0;
        MapManager.Instance.ProCamBounds.LeftBoundary = transform.position.x - 6;
        MapManager.Instance.ProCamBounds.RightBoundary = transform.position.x + 6;

        MapManager.Instance.LimitLeft.gameObject.SetActive(true);
        MapManager.Instance.LimitRight.gameObject.SetActive(true);
        MapManager.Instance.LimitLeft.transform.position = new Vector3(MapManager.Instance.ProCamBounds.LeftBoundary, transform.position.y - 2);
        MapManager.Instance.LimitRight.transform.position = new Vector3(MapManager.Instance.ProCamBounds.RightBoundary, transform.position.y - 2);
        PlayerController.LimitLeftPos = MapManager.Instance.ProCamBounds.LeftBoundary;
        PlayerController.LimitRightPos = MapManager.Instance.ProCamBounds.RightBoundary;
        MapManager.Instance.ProCam.Reset(true, true, true);
        StartCoroutine(CreateWave());
    }
    public void StopEndless()
    {
        // Stops the wave loop and any other coroutine on this component; spawned enemies and the
        // group are not touched.
        StopAllCoroutines();
    }
    public void CloseEndless()
    {
        Group.SetActive(false);
    }
    /// <summary>
    /// Duration, in seconds, of the background colour tweens.
    /// </summary>
    public static int TimeToChangeWave = 1;
    public void EndlessNextWave()
    {
        BgColor1.DOColor(new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f), TimeToChangeWave).SetEase(Ease.Linear);
        BgColor2.DOColor(new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f), TimeToChangeWave).SetEase(Ease.Linear);
        // offset is a copied struct captured by the lambda, and each tween step writes it back to
        // the material, scrolling the texture up 0.6 over one second.
        Vector2 offset = BgMeshRender.material.mainTextureOffset;
        DOTween.To(value =>
        {
            offset.y = value;
            BgMeshRender.material.mainTextureOffset = offset;
        }, offset.y, offset.y + 0.6f, 1f);
        BgController.MoveNextWave();
    }
    public IEnumerator CreateWave()
    {
        yield return new WaitForSeconds(3);
        int wave = 1;
        while (true)
        {
            ShowWave("WAVE " + wave.ToString());
            WaitForSeconds wait = new WaitForSeconds(0.2f);
            // Integer Random.Range excludes its maximum, so each wave has one or two enemies and
            // enemy type indices run from 0 to 6.
            int numEnermyOfWave = Random.Range(1, 3);
            for (int i = 0; i < numEnermyOfWave; i++)
            {
                yield return wait;
                SpawnEnemy((EnemyType)Random.Range(0, 7));
                // The counter rises with each spawn, and the wait below ends only once it is
                // lowered back to zero elsewhere; if that never happens, the wave never ends.
                GameController.NumberOfEnermyOfWave++;
            }
            yield return new WaitUntil(() => GameController.NumberOfEnermyOfWave <= 0);
            yield return new WaitForSeconds(1);
            EndlessNextWave();
            yield return new WaitForSeconds(1);
            wave++;
        }
    }
    public void SpawnEnemy(EnemyType type)
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyAppear);
        var e = EnemyManager.Instance.SpawnEnemy((int)type).GetComponent<Enemy>();
        // Vector3.left times a value in -5..5 puts the enemy up to 5 units to either side at this
        // object's height. A downward ray of up to 10 units then finds the ground for the appear
        // effect, and without ground no effect is spawned.
        e.transform.position = transform.position + Vector3.left * Random.Range(-5f, 5f);
        e.UpdateFacing();
        var raycast = Physics2D.Raycast(e.transform.position, Vector2.down, 10, GroundCheck);
        if (raycast.collider != null)
        {
            EffectManager.Instance.SpawnAppearEffectEnemy(type, raycast.point);
        }
    }
    /// <summary>
    /// Fades the label in while raising it 2 units over 0.3 seconds, then after a 2-second delay
    /// fades it out and deactivates it.
    /// </summary>
    public void ShowWave(string wave)
    {
        TxtWave.gameObject.SetActive(true);
        TxtWave.text = wave;
        TxtWave.color = new Color(1, 1, 1, 0f);
        TxtWave.DOColor(Color.white, 0.3f);
        TxtWave.transform.position = transform.position;
        TxtWave.transform.DOMoveY(2,0.3f).SetRelative(true);
        TxtWave.DOColor(new Color(1, 1, 1, 0f), 0.3f).SetDelay(2).OnComplete(() => { TxtWave.gameObject.SetActive(false); });

    }
}
