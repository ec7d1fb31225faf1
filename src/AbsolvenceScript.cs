/*
 * Start flattens the object's y scale to zero, and each frame then closes a tenth of the gap to
 * one, giving 0.1, 0.19, 0.271 and so on.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AbsolvenceScript : MonoBehaviour
{

	public virtual void Start()
	{
		float old=0;
		Vector3 temp = this.transform.localScale;
		temp.y = old;
		this.transform.localScale = temp;
	}
	
	public virtual void Update()
	{
		float offset = Mathf.Lerp(this.transform.localScale.y, 1f, 0.1f);
		Vector3 temp = this.transform.localScale;
		temp.y = offset;
		this.transform.localScale = temp;
	}
}
