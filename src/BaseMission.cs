/*
 * One daily mission's definition, set in the scene: how many actions it asks for, its text and
 * picture, and the gems and exp it pays.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseMission
{
    public double Count;
    public string TxtDes;
    public Sprite spr;
    public double gem;
    public int exp;
}
