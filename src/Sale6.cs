/*
 * Offer 6 of the timed sales (see SaleOffer): the month pack; buying it sets buyMonthPack.
 */
public class Sale6 : SaleOffer
{
    protected override void Grant()
    {
        GameManager.Instance.dataConfig.buyMonthPack = true;
        base.Grant();
    }
}
