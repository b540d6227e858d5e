/*
 * Offer 10 of the timed sales (see SaleOffer): buying it makes every speaker boost x4 (scaleLoa 4).
 */
public class Sale10 : SaleOffer
{
    protected override void Grant()
    {
        GameManager.Instance.dataConfig.scaleLoa = 4;
        base.Grant();
    }
}
