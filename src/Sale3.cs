/*
 * Offer 3 of the timed sales (see SaleOffer).
 */
public class Sale3 : SaleOffer
{
}
