/*
 * Relays a calibration ball's bounce to the physicsCalibrationScript on the object tagged
 * physicsController. Awake does the lookup and logs a message when that component is absent;
 * bounced() passes on whatever bouncePosition holds when it is called.
 */
using System;
using UnityEngine;

[Serializable]
public class ballBouncePhysicsCal : MonoBehaviour
{
    public physicsCalibrationScript physicsControllerScript;
    public GameObject physicsController;
    public Vector3 bouncePosition;

    public virtual void Awake()
    {
        physicsController = GameObject.FindWithTag("physicsController");
        physicsControllerScript = physicsController.GetComponent<physicsCalibrationScript>();

        if (physicsControllerScript == null)
        {
            Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Couldn't find mainScript script on ", physicsController), " object."));
        }
    }

    public virtual void bounced() => this.physicsControllerScript.ballBounce(this.bouncePosition);
}
