/*
 * Unless CarScript2.paused is nonzero, turns the object a further random 0 to 360 degrees about
 * local z each frame.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ElectricityRotationScript : MonoBehaviour
{

		
		public virtual void Start(){

		}

		public virtual void Update(){
			if(CarScript2.paused!=0) return;
			this.transform.Rotate(0, 0, UnityEngine.Random.Range(0f, 360f));
		}
}
