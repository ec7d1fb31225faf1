/*
 * Bobs a sign up to 6 units above its start position and sets its glow material's _Shading to the
 * same 0 to 1 wave. Each sign starts at a random phase, and all of them freeze while paused.
 */
using System;
using UnityEngine;


[Serializable]
public class SignScript : MonoBehaviour
{
    public Vector3 initialPosition;

    public float sinewave;

     public Transform glow;

    // Use this for initialization
    public virtual void Start()
    {    
            initialPosition = transform.localPosition;
            sinewave = UnityEngine.Random.Range(0.0f, 6.28f);
    }

    // Update is called once per frame
    public virtual void Update()
    {
    
        if (CarScript2.paused != 0) return;    	
    
    	
         	sinewave += 0.2f;

    		if (sinewave > 6.28f)   sinewave -= 6.28f;
            
            // The sine is mapped from -1..1 to 0..1, so the sign never drops below its start.
            float sw = Mathf.Sin(sinewave) * 0.5f + 0.5f;
            
            transform.localPosition = new Vector3(initialPosition.x, initialPosition.y + sw * 6, initialPosition.z);

            glow.renderer.material.SetFloat("_Shading", sw);
    }
    
    public virtual void Main()
    {    
    }
}
