/*
 * Shows a hint like the other navigation trigger, but deactivates its own object on the first
 * entry by the active player; the handler keeps running after SetActive(false), so the arrow still
 * starts blinking.
 */
using UnityEngine;

public class NavigationText_New : MonoBehaviour {
	public string TextToDisplay;
	private UILabel instructionLabel;
	public GameObject arrow;
	private bool shouldDisplay;
	// Use this for initialization
	void Start () 
	{
		instructionLabel=GameObject.FindGameObjectWithTag("InstructionLabel").GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		
	}


	void OnTriggerEnter(Collider other) {
		if(!other.gameObject.CompareTag("ActivePlayer")){
			return;
		}
		instructionLabel.text= TextToDisplay;
		Invoke("hideText",10);
		Debug.Log("Text displayed");
		this.gameObject.SetActive(false);
		if(arrow)
				arrow.GetComponent<Blink>().startBlink();
	}
	
	void hideText(){
		instructionLabel.text= string.Empty;
	}
}
