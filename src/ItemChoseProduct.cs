/*
 * ItemChoseProduct
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ItemChoseProduct : MonoBehaviour
{
}
