/*
 * While CarScript2.paused is 0, each frame pulls the z scale 40% of the way toward a fresh random
 * value between 0.5 and 1.
 */
using System;
using UnityEngine;

[Serializable]
public class FlowScript : MonoBehaviour {
	public float scaling;


	public virtual void  Start (){

	}
	
	public virtual void  Update (){
		if (CarScript2.paused!=0) return;
		scaling = Mathf.Lerp(scaling, UnityEngine.Random.Range(0.5f,1.0f), 0.4f);
		Vector3 flowScale=transform.localScale;
		flowScale.z=scaling;
		transform.localScale=flowScale;
	}
}
