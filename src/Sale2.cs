/*
 * Sale2
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale2 : MonoBehaviour
{
}
