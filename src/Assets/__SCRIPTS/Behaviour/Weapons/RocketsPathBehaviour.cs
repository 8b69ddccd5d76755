/*
 * Each frame, points this object's up axis along the line from sourcePos to a target: a tracked
 * transform, or a random point when none is set. The direction always starts from the fixed
 * sourcePos and not from the object's current position.
 */
using UnityEngine;

public class RocketsPathBehaviour : MonoBehaviour {

	[HideInInspector]
	public Vector3 sourcePos;

	private Vector3 randomTargetPos;
	private Transform targetTrans;



	void Update(){

		Vector3 targetPos;

		// When the target transform is null or destroyed, randomTargetPos is used. initialize only
		// fills it when no target is passed.
		if(targetTrans == null){
			targetPos = randomTargetPos;
		}else{
			targetPos = targetTrans.transform.position;
		}

		Vector3 dir = targetPos - sourcePos;
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, dir);

		transform.rotation = rot;
	}

	public void initialize(Vector3 inputSourcePos, Transform inputTargetTrans = null){
		targetTrans = inputTargetTrans;
		sourcePos = inputSourcePos;

		if(targetTrans == null){
			// The random target has x between -900 and 2000, y of 500, and this object's current
			// z.
			randomTargetPos = new Vector3(UnityEngine.Random.Range(-900f, 2000f), 500, transform.position.z);
		}
	}
}
