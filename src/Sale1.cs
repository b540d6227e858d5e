/*
 * Offer 1 of the timed sales (see SaleOffer).
 */
public class Sale1 : SaleOffer
{
}
