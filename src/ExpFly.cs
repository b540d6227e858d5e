/*
 * The exp fly effect: flies to its counter, then waits in GameManager.expFlyList.
 */
using System.Collections.Generic;

public class ExpFly : FlyEffect<ExpFly>
{
    protected override List<ExpFly> List
    {
        get { return GameManager.Instance.expFlyList; }
    }
}
