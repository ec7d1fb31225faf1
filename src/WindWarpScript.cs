/*
 * Scrolls the material's _Offset by -0.05 per unpaused frame (animWarp grows by 0.1, scaled by
 * -0.5), with no wrap.
 */
using System;
using UnityEngine;

[Serializable]
public class WindWarpScript : MonoBehaviour
{   
    public float animWarp;
    
    // Use this for initialization
    public virtual void Start()
    {    
    }

	public virtual void Update() 
	{
        if (CarScript2.paused != 0) return;
    
	        animWarp +=0.1f;		
	    	gameObject.renderer.material.SetFloat("_Offset", animWarp * -0.5f);
    }
    
    public virtual void Main()
    {
    }
}
