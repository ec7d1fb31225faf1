/*
 * Shifts and stretches this shadow object against the direction the target faces. That direction
 * is measured in this object's own axes with the vertical part dropped.
 */
using System;
using UnityEngine;

[Serializable]
public class FakeShadowScript : MonoBehaviour {
	public Transform target;
	public float shadowOffset = 1.0f;
	public float shadowScaling = 1.0f;
	private Vector3 neutralPose;
	private Vector3 neutralScale;

	public virtual void  Start (){
		neutralPose = transform.localPosition;
		neutralScale = transform.localScale;
	}
	
	public virtual void  Update (){
		Vector3 vec = target.forward;
		vec = transform.InverseTransformDirection(-vec);
		// Zeroing y keeps the height and the y scale at their Start values. If the target faces
		// this object's +x, the shadow moves shadowOffset along -x and its x scale grows by
		// shadowScaling.
		vec.y = 0;
		
		transform.localPosition = neutralPose + vec * shadowOffset;
		transform.localScale = neutralScale + new Vector3(Mathf.Abs(vec.x), Mathf.Abs(vec.y), Mathf.Abs(vec.z)) * shadowScaling;
	}
}
