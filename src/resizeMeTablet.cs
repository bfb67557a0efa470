/*
 * The constructor sets a private scale factor of 0.5, and Start is empty.
 */
using System;
using UnityEngine;
[System.Serializable]
public class resizeMeTablet : MonoBehaviour
{
    private float scaleFactor;
    public Vector3 initialPos;
    public Vector3 initialScale;
    public resizeMeTablet()
    {
        scaleFactor = 0.5f;
    }
    public virtual void  Start (  )
    {
    }
}
