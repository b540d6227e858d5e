/*
 * The box fly effect: flies to its counter, then waits in GameManager.boxFlyList.
 */
using System.Collections.Generic;

public class BoxFly : FlyEffect<BoxFly>
{
    protected override List<BoxFly> List
    {
        get { return GameManager.Instance.boxFlyList; }
    }
}
