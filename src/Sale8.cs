/*
 * Offer 8 of the timed sales (see SaleOffer): buying it sets buyFullAds, which stops the ads.
 */
public class Sale8 : SaleOffer
{
    protected override void Grant()
    {
        GameManager.Instance.dataConfig.buyFullAds = true;
        base.Grant();
    }
}
