// Stand-in for PoolManager (PathologicalGames): a pool that reuses despawned clones of a prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        // Every clone this pool made, with its prefab; the spawned ones are also in _spawned.
        readonly List<(GameObject prefab, Transform item)> _items = new List<(GameObject, Transform)>();
        readonly List<Transform> _spawned = new List<Transform>();

        public Transform Spawn(Transform prefab) => Spawn(prefab.gameObject);

        public Transform Spawn(GameObject prefab)
        {
            _items.RemoveAll(i => i.item == null);
            var found = _items.Find(i => i.prefab == prefab && !_spawned.Contains(i.item));
            var t = found.item;
            if (t == null)
            {
                t = Instantiate(prefab).transform;
                _items.Add((prefab, t));
            }
            else
            {
                // A reused clone starts from the prefab's pose, as a new one does.
                t.position = prefab.transform.position;
                t.eulerAngles = prefab.transform.eulerAngles;
                t.localScale = prefab.transform.localScale;
            }
            t.SetParent(transform);
            _spawned.Add(t);
            t.gameObject.SetActive(true);
            return t;
        }

        public void Despawn(Transform item)
        {
            _spawned.Remove(item);
            item.gameObject.SetActive(false);
            item.SetParent(transform);
        }

        public void DespawnAll()
        {
            foreach (var t in _spawned.ToArray())
            {
                if (t != null)
                {
                    Despawn(t);
                }
            }
            _spawned.Clear();
        }

        public bool IsSpawned(Transform item) => _spawned.Contains(item);
    }
}
