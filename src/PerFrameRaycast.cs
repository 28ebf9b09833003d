/*
 * Casts a ray along this transform's forward every frame; GetHitInfo returns the latest hit, which
 * is empty on a miss.
 */
using UnityEngine;

public class PerFrameRaycast : MonoBehaviour
{		
	RaycastHit hitInfo;
	
	private Transform tr;
	
	private void Awake()
	{
		tr = transform;		
	}
	
	private void Update()
	{
		hitInfo = new RaycastHit();
		Physics.Raycast(tr.position, tr.forward, out hitInfo);
	}
	
	public RaycastHit GetHitInfo()
	{
		return hitInfo;
	}
}
