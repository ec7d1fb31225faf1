/*
 * Turns an obstacle into flying debris when the car comes near. While status is 0, Update checks
 * the distance each frame, and inside collisionRange it plays the sound, penalises the car unless
 * turbo is at least 0.5, and calls Explode. Explode records each child's forward direction and a
 * random spin and sets status to 1. From then on Update pushes and spins the first two children
 * and drops every child under growing gravity. Nothing moves while paused.
 */
using System;
using UnityEngine;
[Serializable]
public class ObstacleScript : MonoBehaviour
{
	public Transform car;
	/// <summary>
	/// This is 0 while waiting for the car and 1 after Explode. Nothing shown sets it back to 0.
	/// </summary>
	private int status;
	public float collisionRange;
	public float energyDamage;
	public float speedReduction;
	public AudioClip sound;
	public float grav;
	/// <summary>
	/// Explode fills vectors and rots in child enumeration order, and Update reads them back by the
	/// same index. The children must therefore keep their order and count.
	/// </summary>
	public UnityScript.Lang.Array
		vectors;
	public UnityScript.Lang.Array
		rots;
	public float scaling;
	public ObstacleScript()
	{
		collisionRange = 8f;
		energyDamage = 0.1f;
		speedReduction = 1f;
		vectors = new UnityScript.Lang.Array();
		rots = new UnityScript.Lang.Array();
		scaling = 1f;
	}
	public virtual void Start()
	{
	}
	public virtual void Explode()
	{
		int index = 0;
		// The parent rises 10 while the first two children drop 10 in world space. This leaves
		// those two at their old height and lifts the rest by 10.
		float raisedY = transform.position.y + 10f;
		Vector3 raisedPosition = transform.position;
		raisedPosition.y = raisedY;
		transform.position = raisedPosition;
		index = 0;
		foreach (Transform piece in transform)
		{
			if (index == 0)
			{
				// This gives roughly 30° of pitch and ±10° of yaw with random jitter, splaying the
				// two pieces apart.
				piece.Rotate(30 + UnityEngine.Random.Range(-10f, 10f), 10 + UnityEngine.Random.Range(-5f, 5f), 0f);
				float loweredY = piece.position.y - 10f;
				Vector3 loweredPosition = piece.position;
				loweredPosition.y = loweredY;
				piece.position = loweredPosition;
			}
			else 
			{
				if (index == 1)
				{
					piece.Rotate(30 + UnityEngine.Random.Range(-10f, 10f), -10 + UnityEngine.Random.Range(-5f, 5f), 0f);
					float loweredY = piece.position.y - 10f;
					Vector3 loweredPosition = piece.position;
					loweredPosition.y = loweredY;
					piece.position = loweredPosition;
				}
			}
			vectors.Push(piece.forward);
			rots.Push(new Vector3(UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-10f, 10f)));
			index++;
		}
		status = 1;
	}
	public virtual void Update()
	{
		if (CarScript2.paused != 0)
		{
			return;
		}
		if (status == 0)
		{
			if (Vector3.Distance(transform.position, car.position) >= collisionRange)
			{
			}
			else 
			{
				if (CarScript2.turbo >= 0.5f)
				{
				}
				else 
				{
					// The hit sets turbo to −speedReduction (−1 by default), raises the alert and
					// takes energyDamage (0.1 by default) from progress. With turbo at 0.5 or
					// more, only the sound and explosion happen.
					CarScript2.turbo = -speedReduction;
					CarScript2.alertOpacity = 1f;
					CarScript2.progress -= energyDamage;
				}
				AudioSource.PlayClipAtPoint(sound, transform.position);
				Explode();
			}
		}
		if (status == 1)
		{
			Vector3 direction;
			direction = default(Vector3);
			Vector3 spin;
			spin = default(Vector3);
			int index = 0;
			index = 0;
			foreach (Transform piece in transform)
			{
				direction = (Vector3)vectors[index];
				spin = (Vector3)rots[index];
				if (index == 0)
				{
					// Each frame, pieces 0 and 1 move 6.333 against their recorded forward
					// direction and spin at their random rates. Every other piece is raised 400
					// before the shared fall below.
					piece.position = (piece.position + (direction * -6.333f));
					piece.Rotate(spin.x, spin.y, spin.z);
				}
				else 
				{
					if (index == 1)
					{
						piece.position = (piece.position + (direction * -6.333f));
						piece.Rotate(spin.x, spin.y, spin.z);
					}
					else 
					{
						float raisedY = piece.position.y + 400f;
						Vector3 raisedPosition = piece.position;
						raisedPosition.y = raisedY;
						piece.position = raisedPosition;
					}
				}
				float fallenY = piece.position.y - grav;
				Vector3 fallenPosition = piece.position;
				fallenPosition.y = fallenY;
				piece.position = fallenPosition;
				index++;
			}
			// grav grows 0.2 per frame, so the fall speeds up: each frame drops 0.2 more than the
			// previous one.
			grav += 0.2f;
			scaling -= 0.025f;
		}
	}
}
