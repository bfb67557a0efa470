/*
 * Swaps detail levels by activating one of two parent objects and deactivating the other; Awake
 * stores each parent's Renderer material, so both parents need a Renderer.
 */
using UnityEngine;
using System;

[Serializable]
public class manageLOD : MonoBehaviour
{

    public GameObject highLOD_parent;
    public GameObject lowLOD_parent;
    public Material highLOD_material;
    public Material lowLOD_material;





    public virtual void Awake()
    {

        highLOD_material = highLOD_parent.GetComponent<Renderer>().material;
        lowLOD_material = lowLOD_parent.GetComponent<Renderer>().material;

    }



    public virtual void highLOD()
    {
        highLOD_parent.SetActive(true);
        lowLOD_parent.SetActive(false);

    }


    public virtual void lowLOD()
    {
        highLOD_parent.SetActive(false);
        lowLOD_parent.SetActive(true);

    }




}
