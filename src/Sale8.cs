/*
 * Offer 8 of the timed sales (see SaleOffer).
 */
public class Sale8 : SaleOffer
{
}
