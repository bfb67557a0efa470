/*
 * Checks whether every assigned object in triggeredStuff has its targetTriggered component marked
 * as triggered, and stores the answer in allTriggered. Null slots are skipped, so an empty array,
 * or one holding only nulls, counts as all triggered.
 */
using System;
using UnityScript.Lang;
[Serializable]
public class triggeredPropCheck : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] triggeredStuff;
	private int triggeredStuffLength;
	public bool allTriggered;
	public virtual void  Start()
	{
		// The length is cached once, so the loop uses the array's size at start even if the array
		// is replaced later.
		this.triggeredStuffLength = Extensions.get_length(this.triggeredStuff);
	}
	public virtual void  checkTriggeredStuff()
	{
		int untriggeredCount = 0;
		int i = 0;
		targetTriggered targetTriggered = null;
		for (i = 0; i < this.triggeredStuffLength; i++)
		{
			if (this.triggeredStuff[i] != null)
			{
				// Each non-null entry must carry a targetTriggered component, or the check throws.
				targetTriggered = ((targetTriggered)this.triggeredStuff[i].GetComponent(typeof(targetTriggered)));
				if (!targetTriggered.triggered)
				{
					untriggeredCount++;
				}
			}
		}
		if (untriggeredCount > 0)
		{
			this.allTriggered = false;
		}
		else
		{
			this.allTriggered = true;
		}
	}
	public virtual void  Main()
	{
	}
}
