/*
 * Forwards every trigger entry on this object to hitBall on the strokeControl found once in Start
 * on the object tagged playerStrokes.
 */
using System;
using UnityEngine;
[System.Serializable]
public class playerHitTrigger : MonoBehaviour
{
    public strokeControl playerStrokeScript;
    public virtual void  Start (  )
    {
        playerStrokeScript = ( strokeControl ) GameObject.FindWithTag ( "playerStrokes" ).GetComponent ( typeof ( strokeControl ) );
    }
    public virtual void  OnTriggerEnter (  )
    {
        playerStrokeScript.hitBall ();
    }
}
