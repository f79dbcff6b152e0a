using TMPro;
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// The endless mode's prefab (EndlessControler with its group, background and wave text) and
    /// the zone page's button that starts the mode.
    /// </summary>
    static partial void BuildEndless()
    {
        var endless = Prefab("Endless").AddComponent<EndlessControler>();
        endless.transform.position = new Vector3(1000, 0);
        endless.GroundCheck = 1 << GroundLayer;
        endless.Group = Obj("Group", endless.transform);
        var ground = Obj("Ground", endless.Group.transform, typeof(BoxCollider2D));
        ground.layer = GroundLayer;
        ground.transform.localPosition = new Vector3(0, -3);
        ground.GetComponent<BoxCollider2D>().size = new Vector2(40, 1);
        endless.BgController = Obj("Background", endless.Group.transform).AddComponent<EndlessBackgroundController>();
        endless.BgColor1 = Obj("BgColor1", endless.BgController.transform).AddComponent<SpriteRenderer>();
        endless.BgColor2 = Obj("BgColor2", endless.BgController.transform).AddComponent<SpriteRenderer>();
        endless.BgMeshRender = Obj("BgMesh", endless.BgController.transform).AddComponent<MeshRenderer>();
        endless.TxtWave = Obj("TxtWave", endless.transform).AddComponent<TextMeshPro>();
        endless.InviromentControl = Obj("Inviroment", endless.Group.transform).AddComponent<InviromentControl>();
        Obj("Rain", endless.InviromentControl.transform, typeof(ParticleSystem));
        Pages.EndLessPrefab = endless.gameObject;
        Button(Pages.ZonePage.transform, "Endless", Pages.ZonePage.OnButtonEndlessClick);
    }
}
