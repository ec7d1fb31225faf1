/*
 * Scrolls the trail material's _Offset down by 0.025 on each unpaused frame, starting from 6.
 */
using System;
using UnityEngine;

[Serializable]
public class TrailScript : MonoBehaviour
{   
    public float anim;
    public Transform cam;
    
    public TrailScript ()
    {
    	    anim = 6;
    }
    
    // Use this for initialization
    public virtual void Start()
    {    
    }

    // Update is called once per frame
    public virtual void Update() 
    {
        if (CarScript2.paused != 0) return;
    
            anim -= 0.025f;
            // It takes 280 frames to fall from 6 below -1. After that it stays within -1 to 0, for
            // example -1.01 becomes -0.01.
            if (anim < -1)  anim += 1;
            gameObject.renderer.material.SetFloat("_Offset", anim);
    }
    
    public virtual void Main()
    {
    }
}
