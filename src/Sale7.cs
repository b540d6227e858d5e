/*
 * Offer 7 of the timed sales (see SaleOffer).
 */
public class Sale7 : SaleOffer
{
}
