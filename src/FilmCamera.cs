using System;
using UnityEngine;

[Serializable]
public class FilmCamera : MonoBehaviour {
	public Transform car;
	public Camera cam;
	public float randomize = 1.0f;
	public float aperture = 2.0f;


	public virtual void  Start (){

	}
	
	public virtual void  Update (){
		// Holds the camera 15 units above the car while it keeps looking at the car.
		Vector3 moveCam=transform.position;
		moveCam.y=car.position.y+15;
		transform.position=moveCam;
		transform.LookAt(car);
		// About once in 60 frames a new target between 10 and 39 is picked, since the int Range
		// excludes 40.
		if(UnityEngine.Random.Range(0,60)==0) randomize=UnityEngine.Random.Range(10,40);
		// Field of view eases a tenth of the way toward a third of the target per frame, so it
		// settles between about 3.3 and 13 degrees.
		aperture = Mathf.Lerp(aperture, randomize/3, 0.1f);
		cam.fieldOfView = aperture;
	}
}
