/*
 * Sale3
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale3 : MonoBehaviour
{
}
