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
		// The length is cached once, so resizing triggeredStuff after Start is not seen.
		this.triggeredStuffLength = Extensions.get_length(this.triggeredStuff);
	}
	public virtual void  checkTriggeredStuff()
	{
		int num = 0;
		int num2 = 0;
		targetTriggered targetTriggered = null;
		// Null entries are skipped and do not block allTriggered. Each non-null entry needs a
		// targetTriggered component.
		for (num2 = 0; num2 < this.triggeredStuffLength; num2++)
		{
			if (this.triggeredStuff[num2] != null)
			{
				targetTriggered = ((targetTriggered)this.triggeredStuff[num2].GetComponent(typeof(targetTriggered)));
				if (!targetTriggered.triggered)
				{
					num++;
				}
			}
		}
		// An empty or all-null array gives true.
		if (num > 0)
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
