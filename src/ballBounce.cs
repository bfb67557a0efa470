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
        // Only hits on something other than the two net cords count as a bounce. The layer is
        // compared to the mask's whole value, which starts at -1 (every layer).
        if (collision.gameObject != netCord1 && collision.gameObject != netCord2 && collision.gameObject.layer != ignoreMeMask)
        {
            matchController.ballBounce();
        }
    }

    public virtual void tooFarAway() => matchController.ballTooFarAway();
}
