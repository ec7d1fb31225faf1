using System;
using UnityEngine;

[Serializable]
public class RotateCamera : MonoBehaviour
{
    public Transform car;

    // Use this for initialization
    public virtual void Start()
    {    
    }
    
    // Update is called once per frame
    public virtual void Update ()
    {
        transform.position -= car.position;
        // Per-frame yaw is the Vertical axis plus a constant 0.25 degrees, so the camera turns
        // even with no input.
        transform.Rotate(0, Input.GetAxis("Vertical"), 0);
        
        // Rotate camera around
        transform.Rotate(0, 0.25f, 0);
                  
        transform.position += car.position;
    }

    public virtual void Main()
    {    
    }
}
