/*
 * Holds inspector-assigned position transforms, selector objects, a button and two counts.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public Transform[] positions;
	
	public GameObject[] selectorArr;
	
	public GameObject button;

	int numberOfPositions = 9;
	public int levelNumbers = 10;
}
