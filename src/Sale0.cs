/*
 * Offer 0 of the timed sales (see SaleOffer).
 */
public class Sale0 : SaleOffer
{
}
