using System;
using UnityEngine;

[Serializable]
public class RotateObjScript : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start()
    {    
    }

    // Update is called once per frame
    public virtual void Update()
    {    
        // Frozen while paused. It turns 10 degrees per frame, so speed follows frame rate.
        if (CarScript2.paused != 0) return;
       
        transform.Rotate(0, 10, 0);
    }

    public virtual void Main()
    {    
    }
}
