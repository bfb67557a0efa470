/*
 * Keeps the live control transforms (analog stick, d-pad, slice and topspin buttons and their LOD1
 * copies) in step with three dummy transforms, and saves and loads their positions through
 * PlayerPrefs. initializeButtons loads saved x and y values into the dummies, pulls the live
 * scales into the dummies, then copies the dummy positions onto the live transforms.
 * updatePositions runs the other way: it copies dummy scale and position onto the live transforms
 * and stores the result under the custom keys. updateDummyPositionsAndScale copies the live
 * transforms back into the dummies. Each key set has an iPad variant, chosen when the isIpad
 * preference equals 1111.
 */
using UnityEngine;
public class setButtonPositions : MonoBehaviour
{
    public Transform analogOffset;
    /// <summary>
    /// Has no dummy or saved keys of its own; every copy in this class takes its position from
    /// analogDummyOffset, so it sits where the analog stick does.
    /// </summary>
    public Transform dpadOffset;
    public Transform sliceOffset;
    public Transform topspinOffset;
    /// <summary>
    /// The LOD1 transforms follow the slice and topspin dummies and are only written here, never
    /// read back or saved.
    /// </summary>
    public Transform sliceLOD1_Offset;
    public Transform topspinLOD1_Offset;
    /// <summary>
    /// The dummies hold the working values: positions are loaded into them, and scales are copied
    /// into them from the live transforms, before anything is applied.
    /// </summary>
    public Transform analogDummyOffset;
    public Transform sliceDummyOffset;
    public Transform topspinDummyOffset;
    /// <summary>
    /// Text objects found by tag in Start and written only by debug.
    /// </summary>
    public GameObject debugOnScreen;
    public GameObject debugOnScreen2;
    public GameObject debugOnScreen3;

    public void Start()
{        debugOnScreen = GameObject.FindWithTag("debug1");

        debugOnScreen2 = GameObject.FindWithTag("debug2");
        debugOnScreen3 = GameObject.FindWithTag("debug3");

    }

    /// <summary>
    /// Applies the dummies to the live transforms and persists the result, so call it after the
    /// dummies have been edited. Only x and y of the analog, slice and topspin positions are saved.
    /// Scale and z stay in memory only. The d-pad and LOD1 values are not saved, because they are
    /// derived from the same dummies.
    /// </summary>
    public void updatePositions()
{

        analogOffset.localScale = analogDummyOffset.localScale;
        analogOffset.localPosition = analogDummyOffset.localPosition;

        dpadOffset.localScale = analogDummyOffset.localScale;
        dpadOffset.localPosition = analogDummyOffset.localPosition;

        sliceOffset.localScale = sliceDummyOffset.localScale;
        sliceOffset.localPosition = sliceDummyOffset.localPosition;

        topspinOffset.localScale = topspinDummyOffset.localScale;
        topspinOffset.localPosition = topspinDummyOffset.localPosition;

        sliceLOD1_Offset.localScale = sliceDummyOffset.localScale;
        sliceLOD1_Offset.localPosition = sliceDummyOffset.localPosition;

        topspinLOD1_Offset.localScale = topspinDummyOffset.localScale;
        topspinLOD1_Offset.localPosition = topspinDummyOffset.localPosition;

        // Picks the iPad key set when isIpad is 1111. Any other value, including the 0 that GetInt
        // returns for a missing key, uses the plain keys. initializeButtons reads these same
        // custom keys back.
        if (PlayerPrefs.GetInt("isIpad") == 1111)
{            PlayerPrefs.SetFloat("customAnalogOffsetXipad", analogOffset.localPosition.x);
            PlayerPrefs.SetFloat("customAnalogOffsetYipad", analogOffset.localPosition.y);
            PlayerPrefs.SetFloat("customSliceOffsetXipad", sliceOffset.localPosition.x);
            PlayerPrefs.SetFloat("customSliceOffsetYipad", sliceOffset.localPosition.y);
            PlayerPrefs.SetFloat("customTopspinOffsetXipad", topspinOffset.localPosition.x);
            PlayerPrefs.SetFloat("customTopspinOffsetYipad", topspinOffset.localPosition.y);

}        
        else
{        
            PlayerPrefs.SetFloat("customAnalogOffsetX", analogOffset.localPosition.x);
            PlayerPrefs.SetFloat("customAnalogOffsetY", analogOffset.localPosition.y);
            PlayerPrefs.SetFloat("customSliceOffsetX", sliceOffset.localPosition.x);
            PlayerPrefs.SetFloat("customSliceOffsetY", sliceOffset.localPosition.y);
            PlayerPrefs.SetFloat("customTopspinOffsetX", topspinOffset.localPosition.x);
            PlayerPrefs.SetFloat("customTopspinOffsetY", topspinOffset.localPosition.y);

        }

        // Marks the layout as customized, so initializeButtons loads these custom keys instead of
        // the default ones.
        PlayerPrefs.SetInt("customizedControls", 1);


    }

    /// <summary>
    /// Copies scale only, not position, from the live transforms into the dummies.
    /// initializeButtons calls it so that a later updatePositions keeps the live scale instead of
    /// overwriting it.
    /// </summary>
    public void updateDummyScale()
{        
        analogDummyOffset.localScale = analogOffset.localScale;
        sliceDummyOffset.localScale = sliceOffset.localScale;
        topspinDummyOffset.localScale = topspinOffset.localScale;

    }

    /// <summary>
    /// Copies the live analog, slice and topspin transforms into the dummies, discarding any
    /// unsaved edits made to the dummies.
    /// </summary>
    public void updateDummyPositionsAndScale()
{        
        
        analogDummyOffset.localScale = analogOffset.localScale;
        analogDummyOffset.localPosition = analogOffset.localPosition;
        sliceDummyOffset.localScale = sliceOffset.localScale;
        sliceDummyOffset.localPosition = sliceOffset.localPosition;
        topspinDummyOffset.localScale = topspinOffset.localScale;
        topspinDummyOffset.localPosition = topspinOffset.localPosition;
        
    }

    /// <summary>
    /// localPosition returns a Vector3 copy, so the component is changed on a local and the whole
    /// vector is assigned back; the other components are kept.
    /// </summary>
    private static void setLocalPositionX(Transform target, float value)
{        Vector3 position = target.localPosition;
        position.x = value;
        target.localPosition = position;
    }

    private static void setLocalPositionY(Transform target, float value)
{        Vector3 position = target.localPosition;
        position.y = value;
        target.localPosition = position;
    }

    /// <summary>
    /// Restores the saved layout. It chooses one of four key sets from the isIpad flag and
    /// customizedControls, writes x and y into the dummies, then applies the dummy positions to the
    /// live transforms. For example, on a non-iPad with customizedControls 1, the analog stick gets
    /// customAnalogOffsetX and customAnalogOffsetY. A missing float key reads as 0, which puts that
    /// button at its parent's origin on that axis.
    /// </summary>
    public void initializeButtons()
{        
       
        if (PlayerPrefs.GetInt("isIpad") == 1111)
{            
            
            // A missing customizedControls key reads as 0, which selects the default keys;
            // updatePositions sets it to 1.
            if (PlayerPrefs.GetInt("customizedControls") == 0)
{                
                setLocalPositionX(analogDummyOffset, PlayerPrefs.GetFloat("analogOffsetXipad"));
                setLocalPositionY(analogDummyOffset, PlayerPrefs.GetFloat("analogOffsetYipad"));                
                setLocalPositionX(sliceDummyOffset, PlayerPrefs.GetFloat("sliceOffsetXipad"));             
                setLocalPositionY(sliceDummyOffset, PlayerPrefs.GetFloat("sliceOffsetYipad")); 
                setLocalPositionX(topspinDummyOffset, PlayerPrefs.GetFloat("topspinOffsetXipad"));
                setLocalPositionY(topspinDummyOffset, PlayerPrefs.GetFloat("topspinOffsetYipad"));
            }	
            
            else
{                
                setLocalPositionX(analogDummyOffset, PlayerPrefs.GetFloat("customAnalogOffsetXipad"));
                setLocalPositionY(analogDummyOffset, PlayerPrefs.GetFloat("customAnalogOffsetYipad"));                
                setLocalPositionX(sliceDummyOffset, PlayerPrefs.GetFloat("customSliceOffsetXipad"));             
                setLocalPositionY(sliceDummyOffset, PlayerPrefs.GetFloat("customSliceOffsetYipad")); 
                setLocalPositionX(topspinDummyOffset, PlayerPrefs.GetFloat("customTopspinOffsetXipad"));
                setLocalPositionY(topspinDummyOffset, PlayerPrefs.GetFloat("customTopspinOffsetYipad"));
            }
            
            
            
        }
        
        else
{            
            if (PlayerPrefs.GetInt("customizedControls") == 0)
{                
                setLocalPositionX(analogDummyOffset, PlayerPrefs.GetFloat("analogOffsetX")); 
                setLocalPositionY(analogDummyOffset, PlayerPrefs.GetFloat("analogOffsetY"));                
                setLocalPositionX(sliceDummyOffset, PlayerPrefs.GetFloat("sliceOffsetX"));             
                setLocalPositionY(sliceDummyOffset, PlayerPrefs.GetFloat("sliceOffsetY")); 
                setLocalPositionX(topspinDummyOffset, PlayerPrefs.GetFloat("topspinOffsetX"));
                setLocalPositionY(topspinDummyOffset, PlayerPrefs.GetFloat("topspinOffsetY"));
            }	
            
            else
{                
                setLocalPositionX(analogDummyOffset, PlayerPrefs.GetFloat("customAnalogOffsetX")); 
                setLocalPositionY(analogDummyOffset, PlayerPrefs.GetFloat("customAnalogOffsetY"));                
                setLocalPositionX(sliceDummyOffset, PlayerPrefs.GetFloat("customSliceOffsetX"));             
                setLocalPositionY(sliceDummyOffset, PlayerPrefs.GetFloat("customSliceOffsetY")); 
                setLocalPositionX(topspinDummyOffset, PlayerPrefs.GetFloat("customTopspinOffsetX"));
                setLocalPositionY(topspinDummyOffset, PlayerPrefs.GetFloat("customTopspinOffsetY"));
            }
            
            
        }
        
        // Leaves the dummies holding the live scale. The lines below move only positions, so the
        // live scales are not changed by this method.
        updateDummyScale();
        
        analogOffset.localPosition = analogDummyOffset.localPosition;      
        dpadOffset.localPosition = analogDummyOffset.localPosition;       
        sliceOffset.localPosition = sliceDummyOffset.localPosition;        
        topspinOffset.localPosition = topspinDummyOffset.localPosition;
        sliceLOD1_Offset.localPosition = sliceDummyOffset.localPosition;        
        topspinLOD1_Offset.localPosition = topspinDummyOffset.localPosition;
        
    }


    public void debug()
{        
        
        debugOnScreen.GetComponent<GUIText>().text = (analogOffset.localPosition + ", " + analogOffset.localScale).ToString();
        debugOnScreen2.GetComponent<GUIText>().text = (sliceOffset.localPosition + ", " + sliceOffset.localScale).ToString();
        debugOnScreen3.GetComponent<GUIText>().text = (topspinOffset.localPosition + ", " + topspinOffset.localScale).ToString();
    }

}
