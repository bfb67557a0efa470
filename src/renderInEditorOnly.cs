/*
 * Has only an empty Start, so it does nothing at runtime.
 */
using System;
using UnityEngine;
[System.Serializable]
public class renderInEditorOnly : MonoBehaviour
{
    public virtual void  Start (  )
    {
    }
}
