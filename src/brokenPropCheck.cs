/*
 * On request, counts the listed objects whose BreakableObject is not yet broken and sets allBroken
 * when that count is zero.
 */
using System;
using UnityEngine;

[Serializable]
public class brokenPropCheck : MonoBehaviour
{
    public GameObject[] brokenStuff;
    private int brokenStuffLength;
    public bool allBroken;

    public virtual void Start() => brokenStuffLength = brokenStuff.Length;

    public virtual void checkBrokenStuff()
    {
        int total = 0;
        int j = 0;
        BreakableObject brokenStatus = null;

        // Uses the length cached in Start, so call this only after Start; null entries are skipped
        // and so count as broken, and an empty list gives true.
        for (j = 0; j < brokenStuffLength; j++)
        {
            if (brokenStuff[j] != null)
            {
                brokenStatus = brokenStuff[j].GetComponent<BreakableObject>();

                if (!brokenStatus.broken)
                {
                    total++;
                }
            }
        }

        if (total > 0)
        {
            allBroken = false;
        }
        else
        {
            allBroken = true;
        }
    }
}
