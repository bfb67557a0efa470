/*
 * Moves this object's local y down to make room for an ad and back again, remembering the starting
 * y from whichever method runs first.
 */
using UnityEngine;
using System; 

[Serializable]
public class makeAdSpace : MonoBehaviour
{


    private float myYpos;
    private bool gotOriginalYpos;
    public int keyInt;

    




    public virtual void makeRoomForAd()
    {

        if (gotOriginalYpos == false)
            myYpos = transform.localPosition.y;

        gotOriginalYpos = true;

        // keyInt 0 lowers the object by 50, or by 65 when the saved isIpad value is 1111; keyInt 1
        // lowers it by 80, so a start of 100 gives 20. Any other value only records the starting
        // y.
        if (keyInt == 0)
        {

            if (PlayerPrefs.GetInt("isIpad") == 1111)  //IPAD BUG FIX
            {
                var pos65 = myYpos - 65;
                transform.localPosition = new Vector3(transform.localPosition.x, pos65, transform.localPosition.z);

            }
            
            else
            {
                var pos50 = myYpos - 50;
                transform.localPosition = new Vector3(transform.localPosition.x, pos50, transform.localPosition.z);
            }

        }



        else if (keyInt == 1)
        {
            var pos80 = myYpos - 80; ;
            transform.localPosition = new Vector3(transform.localPosition.x, pos80, transform.localPosition.z);
        }

        
       

    }

    public virtual void useAdSpace()
    {

        if (gotOriginalYpos == false)
            myYpos = transform.localPosition.y;

        gotOriginalYpos = true;


        // Restores the recorded y, so repeated make and use calls never accumulate an offset.
        var pos = myYpos;
        transform.localPosition = new Vector3(transform.localPosition.x, pos, transform.localPosition.z);
    }


}
