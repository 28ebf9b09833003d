using UnityEngine;

namespace AnimationController
{
	/// <summary>
	/// Marks a point an enemy may flee to; enemies only hold it.
	/// </summary>
	public class EscapeDestination : MonoBehaviour {
	}
}
