/*
 * Sale7
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale7 : MonoBehaviour
{
}
