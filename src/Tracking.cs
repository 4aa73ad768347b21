/*
 * Copies target's position onto this object each LateUpdate, after all Updates, optionally keeping
 * the z saved at Start.
 */
using UnityEngine;

public class Tracking : MonoBehaviour {

	public Transform target;
	Transform thisTransform;
	float savedZ;
	public bool freezePositionZ = true;

	void Start () {
		thisTransform = transform;
		savedZ = thisTransform.position.z;
	}
	
	void LateUpdate () {
		if( freezePositionZ )
			thisTransform.position = new Vector3( target.position.x, target.position.y, savedZ );
		else
			thisTransform.position = target.position;
	}
}
