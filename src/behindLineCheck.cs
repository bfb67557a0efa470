/*
 * Each frame until it fires, compares this object's |z| with the line's |z| less myRadius and
 * sends trainingSuccess once; with the line at z -11 it fires past |z| 10.4.
 */
using System;
using UnityEngine;

[Serializable]
public class behindLineCheck : MonoBehaviour
{
    public Transform line;
    public PlayMakerFSM trainingControlFSM;
    private bool done;
    public float myRadius;

    public behindLineCheck()
    {
        myRadius = 0.6f;
    }

    public virtual void Update()
    {
        if (!done)
        {
            if (Mathf.Abs(transform.position.z) > (Mathf.Abs(line.position.z) - myRadius))
            {
                trainingControlFSM.Fsm.Event("trainingSuccess");
                done = true;
            }
        }
    }
}
