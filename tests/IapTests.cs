using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// J16: the scene's UnityIap with the stand-in store, which answers every purchase unpaid.
/// </summary>
public class IapTests
{
    [Fact]
    public void AnUnpaidBuyFailsAndFreesTheNextBuy()
    {
        Play.Start();
        var old = Console.Out;
        var log = new StringWriter();
        var failed = 0;
        var freed = false;
        Console.SetOut(log);
        try
        {
            UnityIap.Instance.BuyConsumable(UnityIapKey.Soul[0].Key, null, () => failed++);
            freed = !UnityIap.Instance.IsRequesting;
            UnityIap.Instance.BuyConsumable(UnityIapKey.Soul[0].Key, null, () => failed++);
        }
        finally
        {
            Console.SetOut(old);
        }
        Assert.True(freed);
        Assert.Equal(2, failed);
        Assert.Contains("analytics: iap buy_failed " + UnityIapKey.Soul[0].Key, log.ToString());
    }

    [Fact]
    public void AfterInitialisationEveryProductHasAPriceAndRestoreAnswers()
    {
        Play.Start();
        var keys = UnityIapKey.Sale.Concat(UnityIapKey.Soul).Concat(UnityIapKey.Weapons).Concat(UnityIapKey.Armors)
            .Select(i => i.Key).Where(k => k != "").Append(UnityIapKey.RemoveAdsKey);
        Assert.All(keys, k => Assert.Equal("$0.99", UnityIap.Instance.GetLocalPrice(k)));
        UnityIap.Instance.IsRequesting = true;
        UnityIap.Instance.RestorePurchases();
        Assert.False(UnityIap.Instance.IsRequesting);
    }
}
