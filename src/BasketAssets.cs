using Soomla.Store;

/// <summary>
/// This class defines our game's economy, which includes virtual goods, virtual currencies, 
/// currency packs, and virtual categories.
/// </summary>
public class BasketAssets : IStoreAssets {

    /** Static Members **/
    public static string NO_ADS_LIFETIME_PRODUCT_ID = "basket.no_ads";

    /** Virtual Goods **/

    public static LifetimeVG NO_ADS_LIFETIME = new LifetimeVG(
        "No ads",                                                       // name
        "Disable video ads forever",                                    // description                                             
        NO_ADS_LIFETIME_PRODUCT_ID,                                     // item id
        new PurchaseWithMarket(new MarketItem(NO_ADS_LIFETIME_PRODUCT_ID, 0.99)));  // the way this virtual good is purchased

    /** IStoreAssets **/

    /// <see cref="IStoreAssets.GetVersion"/>
    public int GetVersion() {
        return 1;
    }

    /// <see cref="GetCurrencies"/>
    public VirtualCurrency[] GetCurrencies() {
        // The store gets empty arrays rather than null: the economy has no currencies, packs or
        // categories.
        return new VirtualCurrency[]{};
    }

    /// <see cref="GetGoods"/>
    public VirtualGood[] GetGoods() {
        // The no-ads item is the only good. It is listed again in GetLifetimeItems, so both lists
        // hold the same instance.
        return new VirtualGood[] {NO_ADS_LIFETIME};
    }

    /// <see cref="GetCurrencyPacks"/>
    public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[]{};
    }

    /// <see cref="GetCategories"/>
    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[]{};
    }

    /// <see cref="GetLifetimeItems"/>
    public LifetimeVG[] GetLifetimeItems() {
        // Same static instance as in GetGoods.
        return new LifetimeVG[] {
            NO_ADS_LIFETIME
        };
    }
}
