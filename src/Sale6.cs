/*
 * Offer 6 of the timed sales (see SaleOffer).
 */
public class Sale6 : SaleOffer
{
}
