/*
 * Each frame writes the accelerometer's y reading into this object's TextMesh.
 */
using UnityEngine;

[System.Serializable]

public class Debug : MonoBehaviour
{
    

    public virtual void Update()
    {
		
		(this.GetComponent(typeof(TextMesh)) as TextMesh).text = "accel.y= " + Input.acceleration.y;
    }
	
}
