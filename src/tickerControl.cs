/*
 * Cycles through tickerObjects: Start selects the first, and each nextObject call moves to the
 * next one, wrapping back to index 0 past the end.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class tickerControl : MonoBehaviour
{
	public GameObject[] tickerObjects;
	public GameObject currentTickerObject;
	private int tickerObjectsLength;
	private int tickerObjectsCount;
	
	public virtual void Start()
	{
		tickerObjectsLength = tickerObjects.Length;
		// The array must not be empty here.
		currentTickerObject = tickerObjects[0];
	}
	
	public virtual void nextObject()
	{
		tickerObjectsCount++;
		if (tickerObjectsCount >= tickerObjectsLength) tickerObjectsCount = 0;
		currentTickerObject = tickerObjects[tickerObjectsCount];
	}
}
