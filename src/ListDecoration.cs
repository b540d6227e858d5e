/*
 * The saved state of one decoration: copied from its BaseDecoration, with unlockDecoration set
 * once it is bought.
 */
using System;

[Serializable]
public class ListDecoration
{
    public string id;
    public int index;
    public string nameDecoration;
    public double priceDecoration;
    public int unlockDecoration;
}
