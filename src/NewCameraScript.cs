/*
 * Places the camera behind and above the car in the car's own frame. With scale 0.25 it sits 1.25
 * up and about 1.04 back, aimed 3 ahead and 0.5 up.
 */
using System;
using UnityEngine;
[Serializable]
public class NewCameraScript : MonoBehaviour
{
	public Transform carObject;
	public Vector3 cameraOffset;
	public Vector3 cameraTarget;
	public float scale;
	public NewCameraScript()
	{
		scale = 0.25f;
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		cameraOffset = carObject.position;
		cameraOffset += carObject.up * 5 * scale;
		cameraOffset += carObject.forward * -4.165583f * scale;
		transform.position = cameraOffset;
		Vector3 target = carObject.position;
		target += carObject.forward * 12 * scale;
		target += carObject.up * 2 * scale;
		cameraTarget = target;
		transform.LookAt(cameraTarget, carObject.up);
	}
}
