/*
 * When the active player enters this trigger, writes TextToDisplay to the tagged instruction
 * label, clears it ten seconds later and starts the optional arrow blinking; the trigger stays in
 * place and can fire again.
 */
using UnityEngine;

public class NavigationText : MonoBehaviour {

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
		if(arrow)
				arrow.GetComponent<Blink>().startBlink();
	}
	
	void hideText(){
		instructionLabel.text= string.Empty;
	}
}
