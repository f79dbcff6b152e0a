/*
 * Spawns coins and floating health popups from one shared pool, reached through a static Instance
 * set in Awake. Each popup rises, fades out, then goes back to the pool.
 */
using PathologicalGames;
using DG.Tweening;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance;
    [SerializeField] private SpawnPool Spawner;
    [SerializeField] private Transform _coinPrefab1;
    [SerializeField] private Transform _coinPrefab2;
    [SerializeField] private Transform _hpUp;

    private void Awake()
    {
        Instance = this;
    }

    public void DespawnAllItem()
    {
        Spawner.DespawnAll();
    }

    public Coin SpawnCoin1()
    {
        return Spawner.Spawn(_coinPrefab1).GetComponent<Coin>();
    }

    public Coin SpawnCoin2()
    {
        return Spawner.Spawn(_coinPrefab2).GetComponent<Coin>();
    }

    private int _rand;

    public void SpawnHpUp(Vector3 position, int value)
    {
        // Random.Range with ints excludes the upper bound, so x shifts by -1 or 0.
        position.x += Random.Range(-1, 1);
        // _rand runs from 0 to 99: 91–99 takes 5 off value and 71–90 takes 3, so 20 becomes 15 or
        // 17 or stays 20.
        _rand = Random.Range(0, 100);

        if (_rand > 90)
            value -= 5;
        else if (_rand > 70)
            value -= 3;

        var hp = Spawner.Spawn(_hpUp);
        // A popup reused before its last tweens ended drops them, so they neither move, fade nor
        // despawn it early, and starts opaque.
        hp.DOKill();
        hp.GetComponent<MeshRenderer>().material.DOKill();
        hp.GetComponent<MeshRenderer>().material.color = Color.white;
        hp.position = position;
        hp.GetComponent<TextMesh>().text = value.ToString();
        // Rises 0.5 units above its spawn point over 0.3 seconds, then waits 0.1 seconds and fades
        // over 0.2.
        hp.DOMoveY(0.5f, 0.3f).SetRelative().SetEase(Ease.OutCirc).OnComplete(() =>
        {
            var material = hp.GetComponent<MeshRenderer>().material;
            material.DOFade(0, 0.2f).SetDelay(0.1f).OnComplete(() =>
            {
                material.color = Color.white;
                
                if (hp.gameObject.activeInHierarchy) 
                    Spawner.Despawn(hp);
            });
        });
    }
}
