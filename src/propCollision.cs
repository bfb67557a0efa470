/*
 * Tells the match controller whenever this object collides with anything on physics layer 11. The
 * controller is looked up once in Awake.
 */
using System;
using UnityEngine;
[System.Serializable]
public class propCollision : MonoBehaviour
{
    private matchControlScript matchController;
    public virtual void  Awake (  )
    {
        matchController = ( matchControlScript ) GameObject.FindWithTag ( "matchController" ).GetComponent ( typeof ( matchControlScript ) );
    }
    public virtual void  OnCollisionEnter ( Collision collision )
    {
        if ( collision.gameObject.layer == 11 )
        {
            matchController.propCollision ();
        }
    }
}
