/*
 * Dresses the player-one character from saved PlayerPrefs values. The model choice picks which of
 * two body objects is shown and moves the shared hair parent onto that body's head anchor. The
 * skin key loads one texture onto both bodies. updateHair then shows one of five hair objects,
 * passes the saved accessory value to its hairAccessory, and tints it with the saved hair-colour
 * texture. instancePlayerCharacter is the entry point: it calls updateHair itself and finally sets
 * the flag sprite from the saved name.
 */
using System;
using System.Text;
using UnityEngine;
[System.Serializable]
public class playerSelect : MonoBehaviour
{
    public GameObject tankRenderer;
    public GameObject tshirtRenderer;
    public GameObject overallHairParent;
    public Transform tankDudeHeadTOP;
    public Transform tshirtDudeHeadTOP;
    public GameObject hair1;
    public GameObject hair2;
    public GameObject hair3;
    public GameObject hair4;
    public GameObject hair5;
    public UISprite flagSprite;
    /// <summary>
    /// A player1model value other than 1 or 2 leaves both bodies' visibility and the hair parent as
    /// they were. The skin, hair and flag steps below still run.
    /// </summary>
    public virtual void  instancePlayerCharacter (  )
    {
        if ( PlayerPrefs.GetInt ( "player1model" ) == 1 )
        {
            tankRenderer.SetActive ( false );
            tshirtRenderer.SetActive ( true );
            // Assigning Transform.parent keeps the world pose. The local scale, position and
            // rotation are therefore reset afterwards so the hair sits exactly on the head anchor.
            overallHairParent.transform.parent = tshirtDudeHeadTOP;
            overallHairParent.transform.localScale = new Vector3 ( 1, 1, 1 );
            overallHairParent.transform.localPosition = new Vector3 ( 0, 0, 0 );
            overallHairParent.transform.localEulerAngles = new Vector3 ( 0, 0, 0 );
        }
        else
        {
            if ( PlayerPrefs.GetInt ( "player1model" ) == 2 )
            {
                tankRenderer.SetActive ( true );
                tshirtRenderer.SetActive ( false );
                overallHairParent.transform.parent = tankDudeHeadTOP;
                overallHairParent.transform.localScale = new Vector3 ( 1, 1, 1 );
                overallHairParent.transform.localPosition = new Vector3 ( 0, 0, 0 );
                overallHairParent.transform.localEulerAngles = new Vector3 ( 0, 0, 0 );
            }
        }
        // Both bodies get the same skin texture whichever one is visible. If the load finds
        // nothing or finds a non-texture asset, the `as` cast yields null and that null is
        // assigned.
        tankRenderer.GetComponent<Renderer>().material.mainTexture = Resources.Load ( PlayerPrefs.GetString ( "player1skin" ) ) as Texture;
        tshirtRenderer.GetComponent<Renderer>().material.mainTexture = Resources.Load ( PlayerPrefs.GetString ( "player1skin" ) ) as Texture;
        updateHair ();
        flagSprite.spriteName = PlayerPrefs.GetString ( "player1flag" );
    }
    /// <summary>
    /// Hides all five hair objects first so that only the selected one ends up active. player1hair
    /// must hold 1 to 5. Any other value leaves myCurrentHair null and the SetActive call below
    /// throws.
    /// </summary>
    public virtual void  updateHair (  )
    {
        hair1.SetActive ( false );
        hair2.SetActive ( false );
        hair3.SetActive ( false );
        hair4.SetActive ( false );
        hair5.SetActive ( false );
        GameObject myCurrentHair = null;
        int hairType = PlayerPrefs.GetInt ( "player1hair" );
        if ( hairType == 1 )
        {
            myCurrentHair = hair1;
        }
        else
        {
            if ( hairType == 2 )
            {
                myCurrentHair = hair2;
            }
            else
            {
                if ( hairType == 3 )
                {
                    myCurrentHair = hair3;
                }
                else
                {
                    if ( hairType == 4 )
                    {
                        myCurrentHair = hair4;
                    }
                    else
                    {
                        if ( hairType == 5 )
                        {
                            myCurrentHair = hair5;
                        }
                    }
                }
            }
        }
        myCurrentHair.SetActive ( true );
        // Each hair object needs a hairAccessory component. Without one, GetComponent returns null
        // and the updateProp call throws.
        hairAccessory myHa = ( hairAccessory ) myCurrentHair.GetComponent ( typeof ( hairAccessory ) );
        int accessoryType = PlayerPrefs.GetInt ( "player1accessory" );
        myHa.updateProp ( accessoryType );
        // If no texture loads for the saved colour key, the hair and prop keep whatever texture
        // they already had.
        Texture hairColor = ( Texture ) Resources.Load ( PlayerPrefs.GetString ( "player1hairColor" ) );
        if ( hairColor != null )
        {
            if ( myHa.myHair != null )
            {
                myHa.myHair.GetComponent<Renderer>().material.mainTexture = hairColor;
            }
            myHa.prop1.GetComponent<Renderer>().material.mainTexture = hairColor;
        }
    }
}
