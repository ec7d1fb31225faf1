/*
 * Each frame places the camera 4 units to the car's right, 2 above and 2.5 behind it, then aims it
 * 2 units above the car's origin.
 */
using UnityEngine;
using System;


[System.Serializable]
public class CameraScript : MonoBehaviour
{
	public Transform carObject;
	public Vector3 lastCarPosition = new Vector3(0, 0, 0);

	public virtual void Start ()
	{

	}

	public virtual void Update ()
	{
		lastCarPosition=carObject.position+carObject.right*4+carObject.up*2+carObject.forward*-2.5f;
		this.transform.position=lastCarPosition;
		Vector3 camLook=carObject.position;
		camLook.y+=2;
		this.transform.LookAt(camLook);
	}
}
