/*
 * Sale6
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale6 : MonoBehaviour
{
}
