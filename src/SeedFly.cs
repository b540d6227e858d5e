/*
 * The seed fly effect: flies to its counter, then waits in GameManager.seedFlyList.
 */
using System.Collections.Generic;

public class SeedFly : FlyEffect<SeedFly>
{
    protected override List<SeedFly> List
    {
        get { return GameManager.Instance.seedFlyList; }
    }
}
