/*
 * Offer 5 of the timed sales (see SaleOffer), bound to one locked product: buying it unlocks that
 * product.
 */
public class Sale5 : SaleOffer
{
    string idProduct;

    public void Init(string idProduct)
    {
        this.idProduct = idProduct;
        Init();
    }

    protected override void Grant()
    {
        GameManager.Instance.listLock.Remove(GameManager.Instance.GetBaseProduct(idProduct));
        GameManager.Instance.GetDatazigg(idProduct).index = 1;
        base.Grant();
    }
}
