/*
 * Sale5
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale5 : MonoBehaviour
{
}
