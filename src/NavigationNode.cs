/*
 * A trigger that, when the object tagged ActivePlayer enters, hands its node to the scene's
 * NavigationController, unless that controller has already reached its last node.
 */
using UnityEngine;
public class NavigationNode : MonoBehaviour {
	public Transform node;
	public bool isLastNode;
	void Start () {
	
	}
	
	void OnTriggerEnter( Collider other){
		if(other.gameObject.CompareTag("ActivePlayer")){
			NavigationController navigationController	=	FindObjectOfType(typeof(NavigationController)) as NavigationController;
			if(navigationController && !navigationController.isLastNode)
				navigationController.setCurrentCheckPoint(node , isLastNode);
		}
		
	}
}
