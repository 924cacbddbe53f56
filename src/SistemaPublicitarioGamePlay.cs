/*
 * Holds one static flag, esIntro, shared across every scene.
 */
using UnityEngine;

public class SistemaPublicitarioGamePlay : MonoBehaviour
{
	public static bool esIntro;
}
