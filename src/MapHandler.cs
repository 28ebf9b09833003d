/*
 * Moves a minimap marker so it follows a target across the X and Z axes in LateUpdate. OTHER
 * markers snap to the target once at Start. CAMERA markers follow the active player at the height
 * recorded at Start. VEHICLE markers also copy the target's heading, and MACHINE markers copy
 * position only. PLAYER markers are retargeted to the active player, but LateUpdate has no PLAYER
 * case, so this script does not move them.
 */
using UnityEngine;

public class MapHandler :   MonoBehaviour
{
	private ModeController modeController;
	public Transform target = null;
	public MapObjects targetType;
	public Transform secondaryTarget=null;
	
	private Transform orginalTarget;
	private float yPos;
	public enum MapObjects
	{
		VEHICLE = 0,
		MACHINE = 1,
		CAMERA = 2,
		PLAYER = 3,
		OTHER= 4,
		
	}
	void OnEnable()
	{

	}
	void Start ()
	{
		// Captured before the CAMERA and PLAYER retarget, so SwitchToSecondaryTarget swaps back to
		// the inspector-assigned target, not to the active player.
		orginalTarget = target;
		if(targetType == MapObjects.OTHER)
		{
			this.transform.position = new Vector3(target.position.x,this.transform.position.y,target.position.z);
		}
		else if(targetType == MapObjects.CAMERA)
		{
			yPos = this.transform.position.y;
		}

		if(targetType == MapObjects.CAMERA || targetType == MapObjects.PLAYER)
		{

			modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
			GameObject player = modeController.getActivePlayer();
			target = player.transform;
		}
	}
	void LateUpdate ()
	{
		if(target != null)
		{
			switch(targetType)
			{
			case MapObjects.VEHICLE:
				this.transform.position = new Vector3(target.position.x,this.transform.position.y,target.position.z);
				// The marker's Y angle is the target's yaw plus 180, so a yaw of 30 gives 210. The
				// marker keeps its own X and Z angles.
				this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, target.localEulerAngles.y+180, this.transform.localEulerAngles.z);
				break;
			case MapObjects.CAMERA:
				this.transform.position = new Vector3(target.position.x,yPos,target.position.z);
				break;
			case MapObjects.MACHINE:
				this.transform.position = new Vector3(target.position.x,this.transform.position.y,target.position.z);
				break;
			}
		}
	}

	public void SwitchToSecondaryTarget()
	{
		if(secondaryTarget!=null)
		{
			// The original target switches to the secondary one. Any other target, including one
			// set by updateTarget, switches back to the original.
			target=((target==orginalTarget)?secondaryTarget:orginalTarget);
		}
	}

	public void updateTarget(Transform target)
	{
		this.target = target;
	}
}
