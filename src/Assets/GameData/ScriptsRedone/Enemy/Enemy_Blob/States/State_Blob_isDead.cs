/*
 * On activation, switches off the blob's collider object; the base script is found two parents up
 * in Awake.
 */
using UnityEngine;

public class State_Blob_isDead : FSM_GameState
{
	Enemy_BouncingBlob_Base baseScript;
	
	void Awake()
	{
		baseScript = this.transform.parent.parent.GetComponent<Enemy_BouncingBlob_Base>();
	}
	
	public override void onActivate()
	{
		this.baseScript.colliderObj.SetActive(false);
	}
	
	public override void onDeactivate()
	{
		
	}
}
