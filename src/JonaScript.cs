/*
 * Plays the idle animation at double speed; Update does nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class JonaScript : MonoBehaviour
{
	public virtual void Start()
	{
		transform.animation ["idle"].speed = 2f;
	}
	public virtual void Update()
	{
	}
}
