/*
 * The drone that flies over the farm once the x5 offline pack is bought; GameManager shows or
 * hides it.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour
{
}
