/*
 * Turbo pickup. While status is 0 it waits for the car to come within collisionRange. On contact
 * it sets CarScript2 turbo and invulnerability to speedBoost, messages the HUD and the car, plays
 * sounds and sets status to 1. From then on it chases a point above the car and shrinks each
 * frame, so it can never trigger twice.
 */
using System;
using UnityEngine;

[Serializable]
public class TurboBonusScript : MonoBehaviour
{
	  public Transform car;

	  private int status;
	  
	  public float collisionRange;

	  public float speedBoost;
	  
	  public  AudioClip sound;
	  public  AudioClip goodSound0;
	  public  AudioClip goodSound1;
	  public  AudioClip goodSound2;
	  
	 private float pickUpScale;
	 private float pickUpAnim;
	
	 public Transform hud;
	
	public TurboBonusScript ()
	{
			collisionRange = 6.0f;
			speedBoost = 3.0f;
			pickUpScale = 1.0f;
			

	}
	
	// Use this for initialization
	public virtual void Start()
	{	
	}
	
	// Update is called once per frame
	public virtual void Update() 
	{   
			if (this.status == 0)
			{
				if (Vector3.Distance(transform.position, car.position) < collisionRange)
				{
					
					hud.SendMessage("Opacize");
					car.SendMessage("TurboColor");
				
					CarScript2.turbo = speedBoost;
					
					CarScript2.invulnerability = speedBoost;
					
		            status = 1;

					AudioSource.PlayClipAtPoint(sound, transform.position);

					// The integer Range excludes 10, giving 0 to 9, so an extra cheer plays 30% of
					// the time.
					int goodSoundIndex = UnityEngine.Random.Range(0, 10);
					
					if (goodSoundIndex == 0)   
						AudioSource.PlayClipAtPoint(goodSound0, transform.position);
					else if (goodSoundIndex == 1)   
						AudioSource.PlayClipAtPoint(goodSound1, transform.position);
					else if (goodSoundIndex == 2)   
						AudioSource.PlayClipAtPoint(goodSound2, transform.position);
				}
			}
			else
			{
				 pickUpAnim +=0.3f;

			     // Each frame the pickup moves halfway to a point 6 units up and 4 units forward
			     // along the car's own axes.
			     transform.position = Vector3.Lerp(transform.position, new Vector3(car.position.x, car.position.y, car.position.z) + car.up * 6.0f + car.forward * 4.0f, 0.5f);

				 // Shrinks 10% per frame, to about 0.35 after 10 frames.
				 pickUpScale *= 0.9f;				 
				 transform.localScale = new Vector3(pickUpScale, pickUpScale, pickUpScale);
			}
			


    
    }
    
    public virtual void Main()
    {
    }
}
