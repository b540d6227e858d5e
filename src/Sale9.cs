/*
 * Offer 9 of the timed sales (see SaleOffer).
 */
public class Sale9 : SaleOffer
{
}
