/*
 * While unpaused, it scales its object between 0.5 and 1 by |sin| of a phase that advances 0.1 per
 * frame, and it tumbles one degree per axis.
 */
using System;
using UnityEngine;
[Serializable]
public class HeartPulseScript : MonoBehaviour
{
	public float heartbeat;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		if (CarScript2.paused != 0)
		{
			return;
		}
		heartbeat += 0.1f;
		float pulse = Mathf.Abs(Mathf.Sin(heartbeat)) * 0.5f;
		transform.localScale = new Vector3(0.5f + pulse, 0.5f + pulse, 0.5f + pulse);
		transform.Rotate(1f, 1f, 1f);
	}
}
