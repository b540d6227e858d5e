/*
 * Sale9
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale9 : MonoBehaviour
{
}
