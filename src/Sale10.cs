/*
 * Sale10
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale10 : MonoBehaviour
{
}
