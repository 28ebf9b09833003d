/*
 * A component with one static flag, shared by all code and false until set.
 */
using UnityEngine;

public class CivilianHandler : MonoBehaviour {
	public static bool isCivilianKillingBegin = false;
}
