/*
 * The gem fly effect: flies to its counter, then waits in GameManager.gemFlyList.
 */
using System.Collections.Generic;

public class GemFly : FlyEffect<GemFly>
{
    protected override List<GemFly> List
    {
        get { return GameManager.Instance.gemFlyList; }
    }
}
