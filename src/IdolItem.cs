/*
 * A behaviour with no members of its own beyond MonoBehaviour.
 */
using UnityEngine;

public class IdolItem : MonoBehaviour
{
}
