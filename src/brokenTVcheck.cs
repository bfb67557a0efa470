/*
 * Same tally as the prop check but reading unluckBreakableScreen.broken: allBroken becomes true
 * exactly when no non-null screen in the list is unbroken.
 */
using System;
using UnityEngine;

[Serializable]
public class brokenTVcheck : MonoBehaviour
{
    public GameObject[] brokenStuff;
    private int brokenStuffLength;
    public bool allBroken;

    public virtual void Start() => brokenStuffLength = brokenStuff.Length;

    public virtual void checkBrokenStuff()
    {
        int total = 0;
        int j = 0;
        unluckBreakableScreen brokenStatus = null;

        // Uses the length cached in Start; a null entry adds nothing to total, and with no entries
        // total stays 0, so allBroken is true.
        for (j = 0; j < brokenStuffLength; j++)
        {
            if (brokenStuff[j] != null)
            {
                brokenStatus = brokenStuff[j].GetComponent<unluckBreakableScreen>();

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
