using System;
using UnityEngine;

[Serializable]
public class ShieldScript : MonoBehaviour
{
    public Vector3 backupScale;

    // Use this for initialization
    public virtual void Start()
    {    
            // Editor scale is kept as the shield's full size.
            backupScale = transform.localScale;
    }

    // Update is called once per frame
    public virtual void Update()
    {       
            // Scale is recomputed from CarScript2.turbo every frame: turbo 0 collapses the shield,
            // and 1 gives the editor size.
            transform.localScale  = new Vector3(CarScript2.turbo * backupScale.x, CarScript2.turbo * backupScale.y, CarScript2.turbo * backupScale.z);
    	    transform.Rotate(10,0,0);
    }

    public virtual void Main()
    {    
    }
}
