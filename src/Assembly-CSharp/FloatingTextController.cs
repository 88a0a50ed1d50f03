/*
 * Eases an object from its starting local pose toward that pose plus positionChange and
 * rotationChange. After timeToLive seconds it snaps back and deactivates itself so it can be
 * re-enabled for reuse.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatingTextController : MonoBehaviour
{
    public float translationDamping;
    public float rotationDamping;
    public float timeToLive;
    public Vector3 positionChange;
    public Vector3 rotationChange;
    private Vector3 initialPos;
    private Vector3 initialRot;
    private float lifeCounter;

    public virtual void Awake()
    {
        initialPos = transform.localPosition;
        initialRot = transform.localEulerAngles;
        ((Billboard)GetComponent(typeof(Billboard))).enabled = false;
    }

    public virtual void OnEnable()
    {
        // The pose is captured again on every enable, so a reused object drifts from wherever it
        // sits when reactivated.
        initialPos = transform.localPosition;
        initialRot = transform.localEulerAngles;
        ((Billboard)GetComponent(typeof(Billboard))).enabled = false;
    }

    public virtual void Update()
    {
        lifeCounter += Time.deltaTime;
        if (lifeCounter >= timeToLive)
        {
            ResetMe();
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            // Lerp by deltaTime times damping moves a fraction of the remaining gap each frame, so
            // the motion slows near the target without exactly reaching it; damping 5 at 60 fps
            // covers about 8% per frame.
            transform.localPosition = Vector3.Lerp(transform.localPosition, initialPos + positionChange, Time.deltaTime * translationDamping);
            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(initialRot + rotationChange), Time.deltaTime * rotationDamping);
        }
    }

    /// <summary>
    /// Must run before deactivation, because OnEnable recaptures the pose; skipping it would make
    /// the next use start from the drifted position.
    /// </summary>
    public virtual void ResetMe()
    {
        transform.localPosition = initialPos;
        transform.localEulerAngles = initialRot;
        lifeCounter = 0;
    }

    public void Main()
    {
    }
}
