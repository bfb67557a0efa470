/*
 * Each frame, moves this object onto the target's world position, and also copies the target's
 * facing when faceForward is set. Start caches this object's own transform, so Update relies on
 * Start having run.
 */
using System;
[Serializable]
public class FollowTransform : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform targetTransform;
    public bool faceForward;
    private UnityEngine.Transform thisTransform;
    public virtual void Start()
    {
        this.thisTransform = this.transform;
    }
    public virtual void Update()
    {
        // targetTransform must be assigned before the first Update, since it is read every frame
        // with no check.
        this.thisTransform.position = this.targetTransform.position;
        if (this.faceForward)
        {
            this.thisTransform.forward = this.targetTransform.forward;
        }
    }
    public virtual void Main()
    {
    }
}
