/*
 * Offer 5 of the timed sales: bound to one locked product like offer 2 (see Sale2).
 */
public class Sale5 : Sale2
{
}
