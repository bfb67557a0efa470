/*
 * Each time the object is enabled, shows either the high or the low detail version according to
 * graphicsPref, or always the high one when disableMe is set.
 */
using System;
using UnityEngine;

[Serializable]
public class buttonLOD_manage : MonoBehaviour
{
    public GameObject highLOD_go;
    public GameObject lowLOD_go;
    public bool disableMe;

    public virtual void OnEnable()
    {
        if (!disableMe)
        {
            // A missing key reads as 0 and so gives low detail; a value other than 0, 1 or 2
            // leaves both objects as they were.
            if (PlayerPrefs.GetInt("graphicsPref") == 0 || PlayerPrefs.GetInt("graphicsPref") == 1)
            {
                highLOD_go.SetActive(false);
                lowLOD_go.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("graphicsPref") == 2)
                {
                    lowLOD_go.SetActive(false);
                    highLOD_go.SetActive(true);
                }
            }
        }
        else
        {
            lowLOD_go.SetActive(false);
            highLOD_go.SetActive(true);
        }
    }
}
