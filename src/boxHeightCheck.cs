/*
 * Sets trainingPassed when checkBoxes finds all six boxes below the height threshold of 0.95.
 */
using System;
using UnityEngine;

[Serializable]
public class boxHeightCheck : MonoBehaviour
{
    public Transform box1;
    public Transform box2;
    public Transform box3;
    public Transform box4;
    public Transform box5;
    public Transform box6;
    private float yPosThresh;
    public bool trainingPassed;

    public boxHeightCheck()
    {
        yPosThresh = 0.95f;
    }

    /// <summary>
    /// A box at exactly 0.95 counts as still raised; if any box is at or above it, the flag is left
    /// as it was, since this class only ever sets it to true.
    /// </summary>
    public virtual void checkBoxes()
    {
        if (!(box1.position.y >= yPosThresh))
        {
            if (!(box2.position.y >= yPosThresh))
            {
                if (!(box3.position.y >= yPosThresh))
                {
                    if (!(box4.position.y >= yPosThresh))
                    {
                        if (!(box5.position.y >= yPosThresh))
                        {
                            if (!(box6.position.y >= yPosThresh))
                            {
                                trainingPassed = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
