using System;
using UnityEngine;

[Serializable]
public class ballBounce : MonoBehaviour
{
    private matchControlScript matchController;
    private GameObject netCord1;
    private GameObject netCord2;
    public LayerMask ignoreMeMask;

    public ballBounce()
    {
        ignoreMeMask = -1;
    }

    public virtual void Awake()
    {
        // Needs an object tagged matchController carrying matchControlScript when this wakes.
        matchController = GameObject.FindWithTag("matchController").GetComponent<matchControlScript>();
        netCord1 = GameObject.FindWithTag("netCord1");
        netCord2 = GameObject.FindWithTag("netCord2");
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Only hits on something other than the two net cords count as a bounce. The layer must
        // be a bit of the mask, which starts at -1 (every layer).
        if (collision.gameObject != netCord1 && collision.gameObject != netCord2 && ((1 << collision.gameObject.layer) & ignoreMeMask.value) != 0)
        {
            matchController.ballBounce();
        }
    }

    public virtual void tooFarAway() => matchController.ballTooFarAway();
}
