/*
 * Offer 3 of the timed sales (see SaleOffer): buying it sets SunRain100, so each sun phase and
 * each watched rain ad also gives a free box.
 */
public class Sale3 : SaleOffer
{
    protected override void Grant()
    {
        GameManager.Instance.dataConfig.SunRain100 = true;
        base.Grant();
    }
}
