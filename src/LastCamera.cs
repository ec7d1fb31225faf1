/*
 * Keeps a chase camera at its local offset from the car, shifted sideways by path curvature, aimed
 * above the car, with field of view rising from 60° as turbo grows.
 */
using System;
using UnityEngine;
[Serializable]
public class LastCamera : MonoBehaviour
{
	public Vector3 backup;
	public float boh;
	public Camera
		cam;
	public Transform car;
	public float smoothZoom;
	public virtual void Start()
	{
		backup = transform.localPosition;
	}
	public virtual void Update()
	{
		// boh is a leaky sum that settles near −111 × curvature; for example, a curvature of 0.01
		// gives about −1.11.
		boh += CarScript2.pathCurvature * -1000f;
		boh *= 0.1f;
		Vector3 offset = backup + new Vector3(boh, 0f, 0f);
		transform.position = car.TransformPoint(offset) + (car.up * 2f);
		transform.LookAt(car.position + (car.up * 3f), car.up);
		smoothZoom = Mathf.Lerp(smoothZoom, CarScript2.turbo, 0.333f);
		cam.fieldOfView = 60f + (smoothZoom * 40f);
	}
}
