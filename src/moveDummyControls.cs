/*
 * Lets a touch drag this object within its parent's local space. A touch whose ray hits myCollider
 * grabs it, and later touch positions move it by the offset from the first touch, scaled from
 * screen pixels to a 960 by 640 layout.
 */
using System;
using UnityEngine;

[Serializable]
public class moveDummyControls : MonoBehaviour
{
	private Ray raySwipe;

	private RaycastHit hitPoint;

	public Camera cameraForRay;

	public LayerMask layerMask;

	public Collider myCollider;

	private bool gotIt;

	private Vector3 initButtonPos;

	private Vector3 initTouchPos;

	private float moveFactorX;

	private float moveFactorY;

	public moveDummyControls()
	{
	}

	public virtual void Start()
	{
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		// Example: on a 1920 by 1280 screen both factors are 0.5, so a 100 pixel drag moves 50
		// local units.
		moveFactorX = 960 / screenWidth;
		moveFactorY = 640 / screenHeight;
	}

	public virtual void Update()
	{
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			Touch touch = touches[i];
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				raySwipe = cameraForRay.ScreenPointToRay(touch.position);
				// The anchor positions are taken on any hit within the layer mask, but only a hit
				// on myCollider sets gotIt. Once grabbed, every later live touch in the loop
				// drives the drag.
				if (!gotIt)
				{
					if (Physics.Raycast(raySwipe, out hitPoint, 1000f, layerMask.value))
					{
						if (hitPoint.collider == myCollider)
						{
							gotIt = true;
						}
						initButtonPos = transform.localPosition;
						initTouchPos = touch.position;
					}
				}
				else
				{
					float deltaX = touch.position.x - initTouchPos.x;
					float deltaY = touch.position.y - initTouchPos.y;
					float newX = initButtonPos.x + moveFactorX * deltaX;
					Vector3 localPosition = transform.localPosition;
					localPosition.x = newX;
					transform.localPosition = localPosition;
					float newY = initButtonPos.y + moveFactorY * deltaY;
					localPosition = transform.localPosition;
					localPosition.y = newY;
					transform.localPosition = localPosition;
				}
			}
			else
			{
				// An ended or canceled touch releases the grab.
				gotIt = false;
			}
			if (Input.touchCount == 0)
			{
				gotIt = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
