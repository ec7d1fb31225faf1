/*
 * Spins the tunnel one degree per frame about z, the central gear the opposite way, and the side
 * gears two degrees about x in opposite senses.
 */
using System;
using UnityEngine;
[Serializable]
public class LevelTunnelScript : MonoBehaviour
{
	public Transform centralGear;
	public Transform dxGear;
	public Transform sxGear;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		transform.Rotate(0f, 0f, 1f);
		centralGear.Rotate(0f, 0f, -1f);
		dxGear.Rotate(2f, 0f, 0f);
		sxGear.Rotate(-2f, 0f, 0f);
	}
}
