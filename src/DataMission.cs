/*
 * One daily mission slot: the baseMission index it runs (100 while cooling down), the progress
 * made, and when a cooled-down slot may take a new mission (at once for a new save).
 */
using System;

[Serializable]
public class DataMission
{
    public int baseMission = 100;
    public double currentValue;
    public string timeReset = "0";
}
