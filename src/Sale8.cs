/*
 * Sale8
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sale8 : MonoBehaviour
{
}
