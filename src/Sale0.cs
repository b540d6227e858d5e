/*
 * Sale0
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale0 : MonoBehaviour
{
}
