/*
 * Forwards any physics collision on this object to netCord on the matchControlScript of the object
 * tagged matchController, which Start must find first.
 */
using System;
using UnityEngine;

[Serializable]
public class netCordCollision : MonoBehaviour
{
	private matchControlScript matchControl;

	public netCordCollision()
	{
	}

	public virtual void Start()
	{
		matchControl = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript));
	}

	public virtual void OnCollisionEnter()
	{
		matchControl.netCord();
	}

	public virtual void Main()
	{
	}
}
