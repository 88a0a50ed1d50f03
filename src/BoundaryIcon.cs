/*
 * Draws the stop_sign.png gizmo icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]

public class BoundaryIcon : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
		Gizmos.DrawIcon (this.transform.position, "stop_sign.png");
    }
}
