/*
 * Turns this object into a one-shot pickup. Once the car comes within collisionRange, it tells the
 * HUD and the car, sets CarScript2.explosion and explosionPoint, and plays sounds. On every later
 * frame it pulls itself toward a spot above and ahead of the car while shrinking and spinning.
 */
using System;
using UnityEngine;

[Serializable]
public class ExplosionScript : MonoBehaviour {
	public Transform car;
	/// <summary>
	/// 0 while waiting for the car and 1 after the pickup; nothing in this class sets it back to 0.
	/// </summary>
	private int status;
	public float collisionRange = 6.0f;
	public AudioClip sound;
	public AudioClip goodSound0;
	public AudioClip goodSound1;
	public AudioClip goodSound2;
	private float pickUpScale = 1.0f;
	private float pickUpAnim;
	public Transform hud;

	public virtual void  Start (){
		pickUpScale = 0.3f;
	}
	
	public virtual void  Update (){
		if (status == 0){
			if (Vector3.Distance(transform.position, car.position) < collisionRange){
				hud.SendMessage("Opacize");

				car.SendMessage("ExplosionColor");
				CarScript2.explosion = 1.0f;
				
				status = 1;
				CarScript2.explosionPoint = car.position;
				AudioSource.PlayClipAtPoint(sound, transform.position);
				// Range(0, 10) on ints gives 0 to 9, so each extra clip has a 1-in-10 chance, and
				// 7 in 10 pickups play only the main sound.
				int r = UnityEngine.Random.Range(0, 10);
				if (r == 0){
					AudioSource.PlayClipAtPoint(goodSound0, transform.position);
				}else if (r == 1){
					AudioSource.PlayClipAtPoint(goodSound1, transform.position);
				}else if (r == 2){
					AudioSource.PlayClipAtPoint(goodSound2, transform.position);
				}
			}
		}else{
			pickUpAnim += 0.3f;
			transform.position = Vector3.Lerp(transform.position, new Vector3(car.position.x, car.position.y, car.position.z) + car.up * 4 + car.forward * 4, 0.25f);
			// Starting from the 0.3 set in Start, this gives 0.27, then 0.243, and about 0.105
			// after ten frames.
			pickUpScale *= 0.9f;
			transform.localScale = new Vector3(pickUpScale, pickUpScale, pickUpScale);
			transform.Rotate(0, 32, 0);
		}
	}
}
