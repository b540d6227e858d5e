/*
 * Offer 4 of the timed sales (see SaleOffer).
 */
public class Sale4 : SaleOffer
{
}
