/*
 * Offer 0 of the timed sales (see SaleOffer): buying it makes every rain boost x4 (scaleCloud 4).
 */
public class Sale0 : SaleOffer
{
    protected override void Grant()
    {
        GameManager.Instance.dataConfig.scaleCloud = 4;
        base.Grant();
    }
}
