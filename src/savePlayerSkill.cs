/*
 * Grants permanent skill levels after a training match. Start caches the saved matchIndex.
 * saveNewSKillLevel then maps each index from 1001 to 1020 to one or more player-one skill keys in
 * PlayerPrefs and raises each key to a fixed minimum. Every grant raises a skill only when it is
 * below the target and never lowers one, so replaying a match changes nothing, and a higher value
 * set elsewhere survives. Whatever the index, the method then writes player1passedTraining and
 * flushes prefs to storage. The quick-play picker writes 1 to 5 to the same matchIndex key, and
 * those values grant nothing here.
 */
using System;
using UnityEngine;
[System.Serializable]
public class savePlayerSkill : MonoBehaviour
{
    /// <summary>
    /// Cached once in Start, so a later change to the matchIndex pref is not seen here. If
    /// saveNewSKillLevel runs before Start, the field still holds its default 0 and no skill is
    /// granted.
    /// </summary>
    private int matchIndex;
    public virtual void  Start (  )
    {
        // GetInt returns 0 for an absent key, and 0 matches none of the branches below.
        matchIndex = PlayerPrefs.GetInt ( "matchIndex" );
    }
    /// <summary>
    /// Each index from 1001 to 1020 has exactly one branch; the tests are plain equality checks, so
    /// the out-of-order placement of 1018 and 1014 does not change which branch runs. Any other
    /// index skips every grant and goes straight to the final two writes.
    /// </summary>
    public virtual void  saveNewSKillLevel (  )
    {
        if ( matchIndex == 1001 )
        {
            // A skill key that was never written reads as 0, so a first-time grant always applies.
            // Example: stored 0 becomes 1, while a stored 1 or 2 is left alone.
            if ( PlayerPrefs.GetInt ( "player1powerSkill_fh" ) < 1 )
            {
                PlayerPrefs.SetInt ( "player1powerSkill_fh", 1 );
            }
        }
        else
        {
            // Forehand accuracy is raised to at least 1, with the same rule: a stored 0 becomes 1,
            // and anything higher is kept.
            if ( matchIndex == 1002 )
            {
                if ( PlayerPrefs.GetInt ( "player1accuracySkill_fh" ) < 1 )
                {
                    PlayerPrefs.SetInt ( "player1accuracySkill_fh", 1 );
                }
            }
            else
            {
                // Second forehand tier, with three independent checks. Example: stored power 1,
                // topspin 1 and power handling 0 become 2, 1 and 1. A key already at its target
                // does not stop the others from being raised.
                if ( matchIndex == 1003 )
                {
                    //POWER + 1
                    if ( PlayerPrefs.GetInt ( "player1powerSkill_fh" ) < 2 )
                    {
                        PlayerPrefs.SetInt ( "player1powerSkill_fh", 2 );
                    }
                    //TOPSPIN + 1
                    if ( PlayerPrefs.GetInt ( "player1topspinSkill_fh" ) < 1 )
                    {
                        PlayerPrefs.SetInt ( "player1topspinSkill_fh", 1 );
                    }
                    //SPEED HANDLING +
                    if ( PlayerPrefs.GetInt ( "player1powerHandlingSkill" ) < 1 )
                    {
                        // player1powerHandlingSkill is shared: indexes 1003, 1006, 1013, 1016 and
                        // 1020 all raise it to 1. Only the first of these to be completed changes
                        // it; the rest find it already at 1.
                        PlayerPrefs.SetInt ( "player1powerHandlingSkill", 1 );
                    }
                }
                else
                {
                    if ( matchIndex == 1004 )
                    {
                        // Backhand power is raised to at least 1. Index 1006 later lifts the same
                        // key to 2.
                        if ( PlayerPrefs.GetInt ( "player1powerSkill_bh" ) < 1 )
                        {
                            PlayerPrefs.SetInt ( "player1powerSkill_bh", 1 );
                        }
                    }
                    else
                    {
                        if ( matchIndex == 1005 )
                        {
                            // Backhand accuracy is raised to at least 1. No other index touches
                            // this key.
                            if ( PlayerPrefs.GetInt ( "player1accuracySkill_bh" ) < 1 )
                            {
                                PlayerPrefs.SetInt ( "player1accuracySkill_bh", 1 );
                            }
                        }
                        else
                        {
                            if ( matchIndex == 1006 )
                            {
                                // Backhand counterpart of the 1003 tier. Example: stored backhand
                                // power 1 and backhand topspin 0 become 2 and 1, and the shared
                                // power-handling key is raised to 1 if still 0.
                                if ( PlayerPrefs.GetInt ( "player1powerSkill_bh" ) < 2 )
                                {
                                    PlayerPrefs.SetInt ( "player1powerSkill_bh", 2 );
                                }
                                if ( PlayerPrefs.GetInt ( "player1topspinSkill_bh" ) < 1 )
                                {
                                    PlayerPrefs.SetInt ( "player1topspinSkill_bh", 1 );
                                }
                                //SPEED HANDLING +
                                if ( PlayerPrefs.GetInt ( "player1powerHandlingSkill" ) < 1 )
                                {
                                    PlayerPrefs.SetInt ( "player1powerHandlingSkill", 1 );
                                }
                            }
                            else
                            {
                                if ( matchIndex == 1007 )
                                {
                                    // Serve power is raised to at least 1. If index 1008 was
                                    // completed first, the key already holds 2 and this branch
                                    // changes nothing.
                                    if ( PlayerPrefs.GetInt ( "player1servePowerSkill" ) < 1 )
                                    {
                                        PlayerPrefs.SetInt ( "player1servePowerSkill", 1 );
                                    }
                                }
                                else
                                {
                                    if ( matchIndex == 1008 )
                                    {
                                        // Second serve-power tier: a stored 1 from index 1007
                                        // becomes 2, and so does a stored 0, so this tier does not
                                        // require 1007 first.
                                        if ( PlayerPrefs.GetInt ( "player1servePowerSkill" ) < 2 )
                                        {
                                            PlayerPrefs.SetInt ( "player1servePowerSkill", 2 );
                                        }
                                    }
                                    else
                                    {
                                        if ( matchIndex == 1009 )
                                        {
                                            // Speed is raised to at least 1. Index 1010 lifts the
                                            // same key to 2.
                                            if ( PlayerPrefs.GetInt ( "player1speedSkill" ) < 1 )
                                            {
                                                PlayerPrefs.SetInt ( "player1speedSkill", 1 );
                                            }
                                        }
                                        else
                                        {
                                            if ( matchIndex == 1010 )
                                            {
                                                // Second speed tier: any stored value below 2,
                                                // whether 0 or 1, becomes 2.
                                                if ( PlayerPrefs.GetInt ( "player1speedSkill" ) < 2 )
                                                {
                                                    PlayerPrefs.SetInt ( "player1speedSkill", 2 );
                                                }
                                            }
                                            else
                                            {
                                                if ( matchIndex == 1011 )
                                                {
                                                    // Volley power is raised to at least 1. Index 1013
                                                    // lifts the same key to 2.
                                                    if ( PlayerPrefs.GetInt ( "player1powerSkill_volley" ) < 1 )
                                                    {
                                                        PlayerPrefs.SetInt ( "player1powerSkill_volley", 1 );
                                                    }
                                                }
                                                else
                                                {
                                                    if ( matchIndex == 1012 )
                                                    {
                                                        //ACCURACY
                                                        if ( PlayerPrefs.GetInt ( "player1accuracySkill_volley" ) < 1 )
                                                        {
                                                            PlayerPrefs.SetInt ( "player1accuracySkill_volley", 1 );
                                                        }
                                                        //NET PLAY +
                                                        if ( PlayerPrefs.GetInt ( "player1netAwarenessSkill" ) < 1 )
                                                        {
                                                            PlayerPrefs.SetInt ( "player1netAwarenessSkill", 1 );
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ( matchIndex == 1013 )
                                                        {
                                                            //POWER
                                                            if ( PlayerPrefs.GetInt ( "player1powerSkill_volley" ) < 2 )
                                                            {
                                                                PlayerPrefs.SetInt ( "player1powerSkill_volley", 2 );
                                                            }
                                                            //SPEED HANDLING +
                                                            if ( PlayerPrefs.GetInt ( "player1powerHandlingSkill" ) < 1 )
                                                            {
                                                                PlayerPrefs.SetInt ( "player1powerHandlingSkill", 1 );
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ( matchIndex == 1018 )
                                                            {
                                                                // The lob key and the lob-accuracy key are each
                                                                // raised to at least 1, checked independently.
                                                                if ( PlayerPrefs.GetInt ( "player1lobSkill" ) < 1 )
                                                                {
                                                                    PlayerPrefs.SetInt ( "player1lobSkill", 1 );
                                                                }
                                                                if ( PlayerPrefs.GetInt ( "player1accuracySkill_lob" ) < 1 )
                                                                {
                                                                    PlayerPrefs.SetInt ( "player1accuracySkill_lob", 1 );
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ( matchIndex == 1015 )
                                                                {
                                                                    // The passing-shot key is raised to at least 1. No
                                                                    // other index touches it.
                                                                    if ( PlayerPrefs.GetInt ( "player1passingShotSkill" ) < 1 )
                                                                    {
                                                                        PlayerPrefs.SetInt ( "player1passingShotSkill", 1 );
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if ( matchIndex == 1016 )
                                                                    {
                                                                        //ACCURACY
                                                                        if ( PlayerPrefs.GetInt ( "player1accuracySkill_lunge" ) < 1 )
                                                                        {
                                                                            PlayerPrefs.SetInt ( "player1accuracySkill_lunge", 1 );
                                                                        }
                                                                        //SPEED HANDLING +
                                                                        if ( PlayerPrefs.GetInt ( "player1powerHandlingSkill" ) < 1 )
                                                                        {
                                                                            PlayerPrefs.SetInt ( "player1powerHandlingSkill", 1 );
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if ( matchIndex == 1017 )
                                                                        {
                                                                            //OVERHEAD +
                                                                            if ( PlayerPrefs.GetInt ( "player1overheadPowerSkill" ) < 1 )
                                                                            {
                                                                                PlayerPrefs.SetInt ( "player1overheadPowerSkill", 1 );
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if ( matchIndex == 1014 )
                                                                            {
                                                                                // The return key is raised to at least 1. This index
                                                                                // is tested near the end of the chain but behaves
                                                                                // like every other single-key grant.
                                                                                if ( PlayerPrefs.GetInt ( "player1returnSkill" ) < 1 )
                                                                                {
                                                                                    PlayerPrefs.SetInt ( "player1returnSkill", 1 );
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if ( matchIndex == 1019 )
                                                                                {
                                                                                    // The drop-shot key and the drop-shot accuracy key
                                                                                    // are each raised to at least 1, checked
                                                                                    // independently.
                                                                                    if ( PlayerPrefs.GetInt ( "player1dropshotSkill" ) < 1 )
                                                                                    {
                                                                                        PlayerPrefs.SetInt ( "player1dropshotSkill", 1 );
                                                                                    }
                                                                                    if ( PlayerPrefs.GetInt ( "player1accuracySkill_dropshot" ) < 1 )
                                                                                    {
                                                                                        PlayerPrefs.SetInt ( "player1accuracySkill_dropshot", 1 );
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if ( matchIndex == 1020 )
                                                                                    {
                                                                                        //ACCURACY +
                                                                                        if ( PlayerPrefs.GetInt ( "player1accuracySkill_overhead" ) < 1 )
                                                                                        {
                                                                                            PlayerPrefs.SetInt ( "player1accuracySkill_overhead", 1 );
                                                                                        }
                                                                                        //OVERHEAD ACCURACY
                                                                                        if ( PlayerPrefs.GetInt ( "player1overheadAccuracySkill" ) < 1 )
                                                                                        {
                                                                                            PlayerPrefs.SetInt ( "player1overheadAccuracySkill", 1 );
                                                                                        }
                                                                                        //SPEED HANDLING +
                                                                                        if ( PlayerPrefs.GetInt ( "player1powerHandlingSkill" ) < 1 )
                                                                                        {
                                                                                            PlayerPrefs.SetInt ( "player1powerHandlingSkill", 1 );
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Runs for every index, including ones that matched no branch, so this key is written even
        // when no skill changed. The same fixed value is stored every time.
        PlayerPrefs.SetInt ( "player1passedTraining", 22222 );
        // PlayerPrefs.Save writes all modified prefs to storage immediately. Without it, the
        // grants above would persist only when Unity saves prefs on a normal application quit.
        PlayerPrefs.Save ();
    }
}
