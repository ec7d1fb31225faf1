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
        // Per-frame yaw about the car is the Vertical axis plus a constant 0.25 degrees, so the
        // camera turns even with no input.
        transform.RotateAround(Vector3.zero, Vector3.up, Input.GetAxis("Vertical"));
        
        // Rotate camera around
        transform.RotateAround(Vector3.zero, Vector3.up, 0.25f);
                  
        transform.position += car.position;
    }

    public virtual void Main()
    {    
    }
}
