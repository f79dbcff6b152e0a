// The levels' part of the scene: the map manager with its map object prefabs (ground boxes,
// barrels, platforms, saws, traps, the shop, TV and checkpoint spots, decos, lasers, arenas), the
// effect manager and the item manager with theirs.
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public static partial class Scene
{
    static partial void BuildLevels()
    {
        var maps = Obj("MapManager", null, typeof(SpawnPool)).AddComponent<MapManager>();
        maps.Spawner = maps.GetComponent<SpawnPool>();
        maps.ProCam = Camera.GetComponent<ProCamera2D>();
        maps.ProCamBounds = Camera.GetComponent<ProCamera2DNumericBoundaries>();
        maps.CurMap = Obj("Map", maps.transform);
        maps.CurBackground = MapArt("Background", maps.transform, "Background");
        maps.LimitLeft = MapSolid(Obj("LimitLeft", maps.transform), 1, 30).transform;
        maps.LimitRight = MapSolid(Obj("LimitRight", maps.transform), 1, 30).transform;
        maps.FinishMission = Obj("FinishMission", maps.transform).transform;
        foreach (var t in new[] { maps.CurMap, maps.CurBackground, maps.LimitLeft.gameObject, maps.LimitRight.gameObject, maps.FinishMission.gameObject })
        {
            t.SetActive(false);
        }

        maps.Box = MapSolid(MapArt("Box", null, "Box"), 1, 1).transform;
        // On the enemy layer, where the player's attack looks for what it hits.
        var barrel = MapSolid(MapArt("Barrel", null, "Barrel", typeof(BaseObj)), 1, 1.2f);
        barrel.layer = EnemyLayer;
        barrel.tag = "O";
        maps.Barrel = barrel.transform;
        maps.MovePlatforms = new Transform[3];
        maps.StaticPlatforms = new Transform[3];
        for (var i = 0; i < 3; i++)
        {
            var sprite = "Platform_" + "LSM"[i] + "_1";
            var platform = Prefab(sprite.Substring(0, 10), typeof(DOTweenPath)).AddComponent<PlatformMoveControl>();
            platform.Type = (PlatformType)i;
            platform.MoveSpeed = 2;
            platform.Move = MapSolid(MapArt("Move", platform.transform, sprite, typeof(PlatformMoveDetect)), 4 - i, 0.5f).transform;
            maps.MovePlatforms[i] = platform.transform;
            maps.StaticPlatforms[i] = MapSolid(MapArt("Move", null, sprite), 4 - i, 0.5f).transform;
        }

        var saw = Prefab("Saw", typeof(DOTweenPath)).AddComponent<SawControl>();
        saw.SawObj = MapArt("SawObj", saw.transform, "Saw", typeof(ObjAutoRotate)).transform;
        MapHazard(saw.SawObj.gameObject).AddComponent<CircleCollider2D>().isTrigger = true;
        maps.Saw = saw.transform;
        var trap = MapHazard(Prefab("TrapY", typeof(TrapObj)));
        MapTrigger(trap, 2, 0.5f);
        MapArt("Spike", trap.transform, "Spike");
        maps.TrapY = trap.transform;
        var laser = MapHazard(MapArt("LaserObj", null, "LaserObj", typeof(LaserObj)));
        MapTrigger(laser, 0.3f, 6).offset = new Vector2(0, -3);
        maps.LaserObj = laser.transform;

        var shop = Prefab("ShopCheckPoint", typeof(ShopCheckPoint));
        MapAnimator(shop, "NormalShop", "ActiveShop", "DeactiveShop");
        MapTrigger(Obj("ShopClickRegion", shop.transform, typeof(ShopClickRegion)), 3, 3);
        var tv = MapArt("TVRewardOB", null, "TVRewardOB").AddComponent<TVRewardOB>();
        Set(tv, "_ani", MapAnimator(tv.gameObject, tv.NormalName = "NormalTV", tv.ActiveName = "ActiveTV", tv.DeactiveName = "DeactiveTV"));
        MapTrigger(tv.gameObject, 3, 3);
        maps.CheckPoints = new[] { shop.transform, tv.transform, MapArt("CheckpointOB", null, "CheckpointOB").transform };
        maps.Decos = new[] { MapArt("CameraOB", null, "CameraOB").transform, MapArt("SpeedupOB", null, "SpeedupOB").transform };

        var arena = Prefab("Arena", typeof(ProCamera2DTriggerBoundaries), typeof(ProCamera2DTriggerZoom)).AddComponent<SceneInforObj>();
        arena.TriggerBoundaries = arena.GetComponent<ProCamera2DTriggerBoundaries>();
        arena.TriggerBoundaries.Size = new Vector2(10, 20);
        arena.TriggerZoom = arena.GetComponent<ProCamera2DTriggerZoom>();
        arena.GroundCheck = 1 << GroundLayer;
        maps.Arena = arena.transform;

        var effects = Obj("EffectManager", null, typeof(SpawnPool)).AddComponent<EffectManager>();
        effects.Spawner = effects.GetComponent<SpawnPool>();
        foreach (var name in "EDieEffect1 EDieEffect2 EDieEffect3 BDieEffect JumpFx EnemyTakeHit EnemyAppear".Split(' '))
        {
            Set(effects, name, MapArt(name, null, name).transform);
        }

        var items = Obj("ItemManager", null, typeof(SpawnPool)).AddComponent<ItemManager>();
        Set(items, "Spawner", items.GetComponent<SpawnPool>());
        foreach (var name in new[] { "Coin1", "Coin2" })
        {
            var coin = MapArt(name, null, name, typeof(Coin));
            MapTrigger(coin, 0.5f, 0.5f);
            Set(items, "_coinPrefab" + name[4], coin.transform);
        }
        Set(items, "_hpUp", Prefab("HpUp", typeof(TextMesh), typeof(MeshRenderer)).transform);
    }

    /// <summary>
    /// An object with a placeholder sprite, a prefab when parent is null.
    /// </summary>
    static GameObject MapArt(string name, Transform parent, string sprite, params Type[] types)
    {
        var go = Obj(name, parent ?? Prefabs.transform, types);
        go.AddComponent<SpriteRenderer>().sprite = Sprite.Create(sprite);
        return go;
    }

    /// <summary>
    /// A solid box on the ground layer.
    /// </summary>
    static GameObject MapSolid(GameObject go, float width, float height)
    {
        go.layer = GroundLayer;
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    static BoxCollider2D MapTrigger(GameObject go, float width, float height)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
        return box;
    }

    static GameObject MapHazard(GameObject go)
    {
        go.AddComponent<ObstacleDam>().Dam = 10;
        return go;
    }

    static Animator MapAnimator(GameObject go, params string[] states)
    {
        var animator = go.AddComponent<Animator>();
        foreach (var s in states)
        {
            animator.AddState(s, 0.5f);
        }
        return animator;
    }
}
