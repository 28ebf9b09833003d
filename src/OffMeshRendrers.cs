/*
 * Hides this object and all its children at start by disabling every Renderer found on them;
 * nothing else is switched off.
 */
using UnityEngine;

public class OffMeshRendrers : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(this.GetComponent<Renderer>())
			this.GetComponent<Renderer>().enabled	=	false;
		Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>();
		if(renderers != null){
			for(int i=0;i<renderers.Length;i++){
				renderers[i].enabled	=	false;
			}
		}
	}
}
