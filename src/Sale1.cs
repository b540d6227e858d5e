/*
 * Offer 1 of the timed sales (see SaleOffer): buying it makes the sun phase pay x4 (scaleSun 4).
 */
public class Sale1 : SaleOffer
{
    protected override void Grant()
    {
        GameManager.Instance.dataConfig.scaleSun = 4;
        base.Grant();
    }
}
