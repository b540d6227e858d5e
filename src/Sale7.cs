/*
 * Offer 7 of the timed sales (see SaleOffer): buying it sets x5Offline, as the x5profits purchase
 * does.
 */
public class Sale7 : SaleOffer
{
    protected override void Grant()
    {
        GameManager.Instance.dataConfig.x5Offline = true;
        base.Grant();
    }
}
