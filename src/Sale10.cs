/*
 * Offer 10 of the timed sales (see SaleOffer).
 */
public class Sale10 : SaleOffer
{
}
