using System.Linq;
using Xunit;

/// <summary>
/// The scene's UnityIap with the stand-in store, which answers every purchase unpaid.
/// </summary>
public class IapTests
{
    [Fact]
    public void AnUnpaidBuyFailsAndFreesTheNextBuy()
    {
        Play.Start();
        var failed = 0;
        var freed = false;
        var log = Play.Printed(() =>
        {
            UnityIap.Instance.BuyConsumable(UnityIapKey.Soul[0].Key, null, () => failed++);
            // Sampled between the two buys, the first failure must already have cleared
            // IsRequesting; a count of 2 shows the second buy was not refused.
            freed = !UnityIap.Instance.IsRequesting;
            UnityIap.Instance.BuyConsumable(UnityIapKey.Soul[0].Key, null, () => failed++);
        });
        Assert.True(freed);
        Assert.Equal(2, failed);
        Assert.Contains("analytics: iap buy_failed " + UnityIapKey.Soul[0].Key, log);
    }

    [Fact]
    public void AfterInitialisationEveryProductHasAPriceAndRestoreAnswers()
    {
        Play.Start();
        var keys = UnityIapKey.Sale.Concat(UnityIapKey.Soul).Concat(UnityIapKey.Weapons).Concat(UnityIapKey.Armors)
            .Select(i => i.Key).Where(k => k != "").Append(UnityIapKey.RemoveAdsKey);
        Assert.All(keys, k => Assert.NotEmpty(UnityIap.Instance.GetLocalPrice(k)));
        // IsRequesting is forced on so the test can see RestorePurchases turn it off.
        UnityIap.Instance.IsRequesting = true;
        UnityIap.Instance.RestorePurchases();
        Assert.False(UnityIap.Instance.IsRequesting);
    }
}
