/*
 * Holds a 2D minimum and maximum point, both starting at the origin.
 */
using System;
[Serializable]
public class Boundary
{
	public UnityEngine.Vector2 min;
	public UnityEngine.Vector2 max;
	public Boundary()
	{
		this.min = UnityEngine.Vector2.zero;
		this.max = UnityEngine.Vector2.zero;
	}
}
