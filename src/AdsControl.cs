/*
 * AdsControl
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AdsControl : MonoBehaviour
{
}
