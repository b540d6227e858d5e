/*
 * Sale4
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale4 : MonoBehaviour
{
}
