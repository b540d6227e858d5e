/*
 * Sale1
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale1 : MonoBehaviour
{
}
