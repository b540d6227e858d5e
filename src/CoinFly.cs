/*
 * The coin fly effect: flies to its counter, then waits in GameManager.coinFlyList.
 */
using System.Collections.Generic;

public class CoinFly : FlyEffect<CoinFly>
{
    protected override List<CoinFly> List
    {
        get { return GameManager.Instance.coinFlyList; }
    }
}
