/*
 * Drives a quick-play match picker. The saved matchIndex selects one of five venues. Each stepping
 * method wraps the index within 1 to 5, saves it back and reapplies the display. manageQuickPlay
 * maps the index to a scene name and gives the start button a locked or unlocked look. Unlocking
 * depends on the quickMatchUnlocked level, which is read only in Start, so a later change to that
 * pref goes unseen until Start runs again.
 */
using System;
using UnityEngine;
[System.Serializable]
public class quickPlaySceneManager : MonoBehaviour
{
    public UISprite lockSprite;
    public UILabel startMatchLabel;
    public UIButton startMatchButton;
    /// <summary>
    /// Match N (for N from 2 to 5) is open only when this is at least N - 1. Match 1 needs no
    /// level.
    /// </summary>
    public int quickPlayUnlockedLevel;
    /// <summary>
    /// Current picker position, expected in 1 to 5. It is written back to the matchIndex pref on
    /// every step.
    /// </summary>
    public int matchIndex;
    /// <summary>
    /// Set for the chosen venue even when that venue is locked. The lock shows only in the sprite,
    /// the button and the label.
    /// </summary>
    public string quickPlayScene;
    /// <summary>
    /// Starts unlocked and enabled, then manageQuickPlay applies the saved tournament's lock state.
    /// </summary>
    public virtual void  Start (  )
    {
        lockSprite.enabled = false;
        startMatchButton.isEnabled = true;
        startMatchLabel.color = new Color ( 1, 1, 1, 1 );
        quickPlayUnlockedLevel = PlayerPrefs.GetInt ( "quickMatchUnlocked" );
        // A stored value outside 1 to 5 matches no branch in manageQuickPlay. This includes 0 when
        // the key was never written, because GetInt defaults to 0. The unlocked defaults above
        // then stay, and quickPlayScene keeps its serialized value.
        matchIndex = PlayerPrefs.GetInt ( "matchIndex" );
        manageQuickPlay ();
    }
    public virtual void  increaseInstantMatch (  )
    {
        // Wraps past the last venue: 5 becomes 6 and then 1. Any out-of-range value above 5, such
        // as 1001, also lands on 1.
        matchIndex ++;
        if ( matchIndex > 5 )
        {
            matchIndex = 1;
        }
        PlayerPrefs.SetInt ( "matchIndex", matchIndex );
        manageQuickPlay ();
    }
    public virtual void  decreaseInstantMatch (  )
    {
        // Wraps below the first venue: 1 becomes 0 and then 5. A stored 0 becomes -1 and also
        // lands on 5.
        matchIndex --;
        if ( matchIndex < 1 )
        {
            matchIndex = 5;
        }
        PlayerPrefs.SetInt ( "matchIndex", matchIndex );
        manageQuickPlay ();
    }
    /// <summary>
    /// Example: with quickPlayUnlockedLevel 2, indexes 1 to 3 show unlocked and 4 and 5 show
    /// locked. A locked match shows the lock sprite, disables the button and dims the label to 0.75
    /// alpha. Either way the venue's scene name is stored.
    /// </summary>
    public virtual void  manageQuickPlay (  )
    {
        if ( matchIndex == 1 )
        {
            lockSprite.enabled = false;
            startMatchButton.isEnabled = true;
            startMatchLabel.color = new Color ( 1, 1, 1, 1 );
            quickPlayScene = "countryClubFinalRed".ToString ();
        }
        else
        {
            if ( matchIndex == 2 )
            {
                if ( quickPlayUnlockedLevel >= 1 )
                {
                    lockSprite.enabled = false;
                    startMatchButton.isEnabled = true;
                    startMatchLabel.color = new Color ( 1, 1, 1, 1 );
                }
                else
                {
                    lockSprite.enabled = true;
                    startMatchButton.isEnabled = false;
                    startMatchLabel.color = new Color ( 1, 1, 1, 1 * 0.75f );
                }
                quickPlayScene = "HongKongChallenger".ToString ();
            }
            else
            {
                if ( matchIndex == 3 )
                {
                    if ( quickPlayUnlockedLevel >= 2 )
                    {
                        lockSprite.enabled = false;
                        startMatchButton.isEnabled = true;
                        startMatchLabel.color = new Color ( 1, 1, 1, 1 );
                    }
                    else
                    {
                        lockSprite.enabled = true;
                        startMatchButton.isEnabled = false;
                        startMatchLabel.color = new Color ( 1, 1, 1, 1 * 0.75f );
                    }
                    quickPlayScene = "IndianSwellsOpen".ToString ();
                }
                else
                {
                    if ( matchIndex == 4 )
                    {
                        if ( quickPlayUnlockedLevel >= 3 )
                        {
                            lockSprite.enabled = false;
                            startMatchButton.isEnabled = true;
                            startMatchLabel.color = new Color ( 1, 1, 1, 1 );
                        }
                        else
                        {
                            lockSprite.enabled = true;
                            startMatchButton.isEnabled = false;
                            startMatchLabel.color = new Color ( 1, 1, 1, 1 * 0.75f );
                        }
                        quickPlayScene = "BerlinOpen".ToString ();
                    }
                    else
                    {
                        if ( matchIndex == 5 )
                        {
                            if ( quickPlayUnlockedLevel >= 4 )
                            {
                                lockSprite.enabled = false;
                                startMatchButton.isEnabled = true;
                                startMatchLabel.color = new Color ( 1, 1, 1, 1 );
                            }
                            else
                            {
                                lockSprite.enabled = true;
                                startMatchButton.isEnabled = false;
                                startMatchLabel.color = new Color ( 1, 1, 1, 1 * 0.75f );
                            }
                            quickPlayScene = "usChampionship".ToString ();
                        }
                    }
                }
            }
        }
    }
}
