/*
 * Holds a level number and screen position slot; its methods are empty.
 */
using UnityEngine;

public class MyButton : MonoBehaviour {

	public int levelNo;

	public int positionOnScreen ;
	
	void Start () {
		}
	
	
	void Update () {
	
	}

	

}
