/*
 * One ground's upgrade table, set in the scene: the level thresholds at which the ground's boost
 * steps up, and the boost at each of them.
 */
using System;

[Serializable]
public class BaseLevelList
{
    public int[] levels;
    public double[] boots;
}
