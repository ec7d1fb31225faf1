/*
 * A one-shot pickup. When the car comes within collisionRange, it tells the HUD and the car, sets
 * CarScript2.progress and shadingOverride to 1, and plays sounds. On each later frame it circles
 * toward a point above and ahead of the car while shrinking.
 */
using System;
using UnityEngine;

[Serializable]
public class FullEnergyScript : MonoBehaviour {
	public Transform car;
	/// <summary>
	/// 0 while waiting and 1 after the pickup; nothing in this class sets it back to 0.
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
		pickUpAnim = 0;
	}
	
	public virtual void  Update (){
		if (status == 0){
			if (Vector3.Distance(transform.position, car.position) < collisionRange){
				hud.SendMessage("Opacize");

				car.SendMessage("EnergyColor");
				CarScript2.progress = 1.0f;
				CarScript2.shadingOverride = 1.0f;
				status = 1;
				AudioSource.PlayClipAtPoint(sound, transform.position);
				// Range(0, 3) gives 0, 1 or 2, and every value picks a clip, so each pickup plays
				// exactly one extra sound; a value of 1 falls to the else branch.
				int r = UnityEngine.Random.Range(0, 3);
				if (r==0){
					AudioSource.PlayClipAtPoint(goodSound0, transform.position);
				}else if (r==2){
					AudioSource.PlayClipAtPoint(goodSound1, transform.position);
				}else{
					AudioSource.PlayClipAtPoint(goodSound2, transform.position);
				}
			}
		}else{
			pickUpAnim += 0.3f;
			// The target circles the car in world x and z with radius 3 * pickUpScale (0.9 on the
			// first frame) and advances 0.3 radians a frame. The orbit tightens as the scale
			// shrinks by 0.9 per frame.
			transform.position = Vector3.Lerp(transform.position, 
			new Vector3(car.position.x + Mathf.Sin(pickUpAnim) * 3 * pickUpScale, 
			car.position.y, car.position.z + Mathf.Cos(pickUpAnim) * 3 * pickUpScale) + car.up * 4 + car.forward * 4, 0.25f);
			pickUpScale *= 0.9f;
			transform.localScale = new Vector3(pickUpScale, pickUpScale, pickUpScale);
		}
	}
}
