/*
 * Spin and store tests call game singletons directly without building the scene. Spin rewards are
 * sent as messages to the spin manager and measured as changes in the player's counters, and an
 * IAP item is asked for the SKU of a given store.
 */
using System.Collections.Generic;
using Xunit;

public class SpinAndStoreTests : GameTest
{
    /// <summary>
    /// What one spin added: extra spins, coins, diamonds and fuel.
    /// </summary>
    static int[] Spin(OnTheRunSpinGameManager.SpinPrizes prize)
    {
        var player = PlayerPersistentData.Instance;
        var fuel = OnTheRunFuelManager.Instance;
        // Snapshots extra spins, coins, diamonds and fuel in that order, sends the reward, and
        // returns the four differences in the same order, which matches each InlineData array.
        int[] before = { player.ExtraSpin, player.Coins, player.Diamonds, fuel.Fuel };
        OnTheRunSpinGameManager.Instance.SendMessage("SpinGameReward", prize);
        return new[] { player.ExtraSpin - before[0], player.Coins - before[1], player.Diamonds - before[2], fuel.Fuel - before[3] };
    }

    [Theory]
    [InlineData(OnTheRunSpinGameManager.SpinPrizes.Little, new[] { 1, 100, 1, 1 })]
    [InlineData(OnTheRunSpinGameManager.SpinPrizes.Medium, new[] { 2, 500, 2, 3 })]
    [InlineData(OnTheRunSpinGameManager.SpinPrizes.Precious, new[] { 0, 0, 25, 10 })]
    public void EverySpinAddsOneOfItsPrizes(OnTheRunSpinGameManager.SpinPrizes prize, int[] prizes)
    {
        var seen = new HashSet<int>();
        // Each of 200 spins must change exactly one counter by that prize's listed amount. The set
        // of counters seen must then match the nonzero entries, so Precious, which lists no spins
        // or coins, must give both diamonds and fuel at least once.
        for (int spin = 0; spin < 200; spin++)
        {
            int[] added = Spin(prize);
            int given = System.Array.FindIndex(added, amount => amount != 0);
            Assert.True(given >= 0, prize + " spin " + spin + " gave nothing");
            Assert.Equal(prizes[given], added[given]);
            Assert.Single(System.Array.FindAll(added, amount => amount != 0));
            seen.Add(given);
        }
        Assert.Equal(System.Array.FindAll(prizes, amount => amount != 0).Length, seen.Count);
    }

    [Fact]
    public void StoreSkuIsTheOneListedForThatStore()
    {
        var iap = new IAP
        {
            id = "purchase_diamonds_0",
            skuList = new List<StoreSKU>
            {
                new StoreSKU { Store = eCurrentAppStore.GooglePlay, SKU = "purchase_diamonds_0" },
                new StoreSKU { Store = eCurrentAppStore.AmazonApps, SKU = "amazon.diamonds_0" },
                new StoreSKU { Store = eCurrentAppStore.SamsungApps, SKU = "samsung.diamonds_0" },
            }
        };

        // The Google Play entry reuses the item's own id; the other stores must get their own
        // listed SKU.
        Assert.Equal("amazon.diamonds_0", iap.GetStoreSku(eCurrentAppStore.AmazonApps));
        Assert.Equal("samsung.diamonds_0", iap.GetStoreSku(eCurrentAppStore.SamsungApps));
    }
}
