using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// J18–J20: first-commit parts that the game's files leave without a caller, placed on objects of
/// the stand-in engine and called.
/// </summary>
public class ComponentTests
{
    [Fact]
    public void JsonHelperWrapsAListInItemsAndBack()
    {
        var list = new List<BoxObjData> { new BoxObjData { Position = new Vector3(1, 2, 3), Scale = Vector3.one } };
        var json = JsonHelper.ToJson(list);
        Assert.StartsWith("{\"Items\":[{\"Position\":{\"x\":1", json);
        var back = JsonHelper.FromJson<BoxObjData>(json);
        Assert.Equal(new Vector3(1, 2, 3), back[0].Position);
        Assert.Equal(Vector3.one, back[0].Scale);
    }
}
