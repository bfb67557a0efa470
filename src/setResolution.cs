/*
 * Empty behaviour whose Start and Update methods do nothing when Unity calls them.
 */
using UnityEngine;

public class setResolution : MonoBehaviour
{
    public void Start()
{	    
	}
    
    public void Update()
{        
	}

}
