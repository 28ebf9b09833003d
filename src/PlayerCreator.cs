/*
 * Holds only a public player GameObject reference and has no behaviour.
 */
using UnityEngine;

public class PlayerCreator : MonoBehaviour {
	public GameObject 	player;
}
