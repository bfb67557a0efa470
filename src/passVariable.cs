/*
 * Component that only holds a string assigned on its object.
 */
using System;
using UnityEngine;

[Serializable]
public class passVariable : MonoBehaviour
{
	public string stringInfo;

	public passVariable()
	{
	}

	public virtual void Main()
	{
	}
}
