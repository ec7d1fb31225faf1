/*
 * Acts as a pickup that waits until the car comes within collisionRange. It then adds energy to
 * CarScript2.progress once, raises turbo, plays a sound and messages the HUD and the car. After
 * that it spirals toward a point above and ahead of the car while shrinking.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EnergyScript : MonoBehaviour
{
	public Transform car;
	public AudioClip goodSound0;
	public AudioClip goodSound1;
	public AudioClip goodSound2;
	private int status = 0;
	public AudioClip sound;
	public float collisionRange = 6f;
	public float energyIncrement = 0.333f;
	public float speedIncrement = 0.5f;
	private float pickUpScale = 1f;
	private float pickUpAnim;
	public Transform hud;
	public float explosion = 1f;

	public static int counter=0;


	public virtual void Start()
	{
		pickUpScale = 0.1111f;
	}

	public virtual void Update()
	{
		if(CarScript2.paused!=0) return;
		
		if (this.status == 0) {
			if (Vector3.Distance(this.transform.position, car.position) < this.collisionRange) {
				if (CarScript2.tutorial != 0) {
					CarScript2.tutorialProgress++;
				}
				hud.SendMessage("Opacize");
				car.SendMessage("EnergyColor");

				// At cheat level 8 or more one pickup adds 0.999, nearly filling progress, which
				// is capped at 1 below.
				if (CarScript2.cheat >= 8) {
					CarScript2.progress += energyIncrement*3;
				} else {
					CarScript2.progress += energyIncrement;
				}

				if (CarScript2.progress > 1) {
					CarScript2.progress = 1;
				}
				// Turbo is only ever raised to speedIncrement here, never lowered.
				if (CarScript2.turbo < speedIncrement) {
					CarScript2.turbo = speedIncrement;
				}

				AudioSource.PlayClipAtPoint(sound, this.transform.position);
				counter++;
				// counter is static, so every seventh pickup across all instances plays one of
				// three random extra clips, then the count restarts.
				if(counter==7){
					int a=UnityEngine.Random.Range(0,3);
					if(a==0)  AudioSource.PlayClipAtPoint(goodSound0, this.transform.position);
					else if(a==1)  AudioSource.PlayClipAtPoint(goodSound1, this.transform.position);
					else if(a==2)  AudioSource.PlayClipAtPoint(goodSound2, this.transform.position);
					counter=0;
				}
				this.status = 1;
			}
		} else {
			this.pickUpAnim += 0.3f;
			// The target lies on a circle of radius 3 times pickUpScale around the car, lifted 4
			// up and 4 forward, and the pickup moves a quarter of the way there each frame.
			this.transform.position = Vector3.Lerp(this.transform.position, new Vector3(this.car.position.x + (Mathf.Cos(this.pickUpAnim) * 3f * this.pickUpScale), 
			                                             this.car.position.y, 
			                                             this.car.position.z + (Mathf.Sin(this.pickUpAnim) * 3f * this.pickUpScale)) + 
			                                      (this.car.up * 4f) + 
			                                      (this.car.forward * 4f), 
			                                      0.25f);
			// Scale falls 10% per frame from the 0.1111 set in Start, giving 0.1, then 0.09, which
			// also tightens the circle.
			this.pickUpScale *= 0.9f;
			this.transform.localScale = new Vector3(this.pickUpScale, this.pickUpScale, this.pickUpScale);
		}
	}
}
