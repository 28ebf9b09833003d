using UnityEngine;
public class NavigationNode : MonoBehaviour {
	public Transform node;
	public bool isLastNode;
	void Start () {
	
	}
	
	/// <summary>
	/// Only the active player advances the arrow, and never after the last node is reached, so
	/// later nodes cannot take it back from enemy targeting.
	/// </summary>
	void OnTriggerEnter( Collider other){
		if(other.gameObject.CompareTag("ActivePlayer")){
			NavigationController nC	=	FindObjectOfType(typeof(NavigationController)) as NavigationController;
			if(nC && !nC.isLastNode)
				nC.setCurrentCheckPoint(node , isLastNode);
		}
		
	}
}
