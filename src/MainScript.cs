/*
 * An empty component: Start and Update do nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class MainScript : MonoBehaviour
{
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
}
