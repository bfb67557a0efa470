/*
 * Runs a training session by forwarding calls to the match controller found by tag. It reads the
 * chosen training index from player prefs, starts the matching drill, and passes pass or fail
 * results through. It also counts balls and raises a newBall event on this object's PlayMaker
 * state machine. It builds a localized remaining-count text in ballsLeftString, either from
 * ballsLeft or from the serves left out of ten. Start must run before any method that uses the
 * match controller or the state machine, since it caches both references.
 */
using System;
[Serializable]
public class trainingControl : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Read from the "matchIndex" pref. Values 1001 to 1020 select a drill in startTraining.
    /// </summary>
    private int trainingIndex;
    private PlayMakerFSM trainControlFSM;
    /// <summary>
    /// Written by both getBallsLeftString and getServeCount, so it holds the text from whichever of
    /// them ran last.
    /// </summary>
    public string ballsLeftString;
    public int ballsLeft;
    public int servesLeft;
    private matchControlScript matchController;
    /// <summary>
    /// Incremented by newBall and zeroed by resetTraining.
    /// </summary>
    public int ballCount;
    /// <summary>
    /// These are defaults only. Values serialized on the component, such as those set in the
    /// inspector, replace them when the object loads.
    /// </summary>
    public trainingControl()
    {
        this.ballsLeft = 1000;
        this.servesLeft = 10;
    }
    public virtual void Start()
    {
        // If no object carries the "matchController" tag, FindWithTag returns null and the
        // GetComponent call throws.
        this.matchController = ((matchControlScript)UnityEngine.GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript)));
        // A missing key reads as 0, which matches no branch in startTraining, so no drill starts.
        this.trainingIndex = UnityEngine.PlayerPrefs.GetInt("matchIndex");
        this.trainControlFSM = ((PlayMakerFSM)this.GetComponent(typeof(PlayMakerFSM)));
    }
    public virtual void startTraining()
    {
        // Several indices share one starter. For example, 1002 and 1003 both run
        // startTraining1001, and 1017 and 1020 both run startTraining1017. Every index from 1001
        // to 1020 is covered, and any other value does nothing.
        if (this.trainingIndex == 1001 || this.trainingIndex == 1002 || this.trainingIndex == 1003)
        {
            this.matchController.startTraining1001();
        }
        else if (this.trainingIndex == 1004 || this.trainingIndex == 1005 || this.trainingIndex == 1006)
        {
            this.matchController.startTraining1004();
        }
        else if (this.trainingIndex == 1007 || this.trainingIndex == 1008)
        {
            this.matchController.startTraining1007();
        }
        else if (this.trainingIndex == 1009 || this.trainingIndex == 1010)
        {
            this.matchController.startTraining1009();
        }
        else if (this.trainingIndex == 1011 || this.trainingIndex == 1012 || this.trainingIndex == 1013)
        {
            this.matchController.startTraining1011();
        }
        else if (this.trainingIndex == 1018)
        {
            this.matchController.startTraining1018();
        }
        else if (this.trainingIndex == 1015)
        {
            this.matchController.startTraining1015();
        }
        else if (this.trainingIndex == 1016)
        {
            this.matchController.startTraining1016();
        }
        else if (this.trainingIndex == 1017 || this.trainingIndex == 1020)
        {
            this.matchController.startTraining1017();
        }
        else if (this.trainingIndex == 1014)
        {
            this.matchController.startTraining1014();
        }
        else if (this.trainingIndex == 1019)
        {
            this.matchController.startTraining1019();
        }
    }
    public virtual void showControls()
    {
        // Shows the controls through the match controller without starting a drill.
        this.matchController.showControlsOnly();
    }
    public virtual void newBall()
    {
        this.ballCount += 1;
        // The event goes to the state machine on this same object, and ballCount is already
        // updated when it is sent.
        this.trainControlFSM.Fsm.Event("newBall");
    }
    public virtual void resetTraining()
    {
        this.ballCount = 0;
    }
    public virtual void trainingPassed()
    {
        this.matchController.trainingPassed();
    }
    public virtual void trainingFailed()
    {
        this.matchController.trainingFailed();
    }
    public virtual void getBallsLeftString()
    {
        // The clamp writes back into ballsLeft, so a negative value becomes 0 for good: -3 is
        // stored as 0 and shown as "0 hits remain".
        this.ballsLeft = UnityEngine.Mathf.Clamp(this.ballsLeft, 0, 1000);
        // Only English picks singular or plural, and only an exact 1 is singular: 1 gives "1 hit
        // remains", while 0 or 2 give "hits remain". Each other language appends one fixed word
        // whatever the count. If the language pref is unset or not listed, ballsLeftString is left
        // as it was.
        if (UnityEngine.PlayerPrefs.GetString("Language") == "English")
        {
            if (UnityEngine.PlayerPrefs.GetString("Language") == "English")
            {
                if (this.ballsLeft != 1)
                {
                    this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.ballsLeft, " hits remain")).ToString();
                }
                else
                {
                    this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.ballsLeft, " hit remains")).ToString();
                }
            }
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "French")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.ballsLeft, " coups")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Italian")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.ballsLeft, " colpi")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Spanish")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.ballsLeft, " huelgas")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "German")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.ballsLeft, " Streiks")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Japanese")
        {
            // The Japanese and Chinese suffixes have no leading space, so the word follows the
            // digits directly.
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.ballsLeft, "ストライキ")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Korean")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.ballsLeft, " 파업")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Chinese")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.ballsLeft, "打击")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Arabic")
        {
            // Arabic is the one case with the word before the number, and no space is added
            // between them.
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition("الضربات", this.ballsLeft)).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Russian")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.ballsLeft, " ударов")).ToString();
        }
    }
    public virtual void getServeCount()
    {
        // Assumes a budget of ten serves. For example, a serveCount of 3 gives 7 and "7 serves
        // remain". The result is written into ballsLeftString, the same field the ball count uses.
        this.servesLeft = 10 - this.matchController.serveCount;
        if (UnityEngine.PlayerPrefs.GetString("Language") == "English")
        {
            // The clamp is applied only in this English branch. Other languages show the raw
            // difference, so a serveCount of 12 shows -2.
            this.servesLeft = UnityEngine.Mathf.Clamp(this.servesLeft, 0, 1000);
            if (this.servesLeft != 1)
            {
                this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.servesLeft, " serves remain")).ToString();
            }
            else
            {
                this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.servesLeft, " serve remains")).ToString();
            }
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "French")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.servesLeft, " coups")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Italian")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.servesLeft, " colpi")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Spanish")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.servesLeft, " huelgas")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "German")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.servesLeft, " Streiks")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Japanese")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.servesLeft, "ストライキ")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Korean")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.servesLeft, " 파업")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Chinese")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.servesLeft, "打击")).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Arabic")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition("الضربات", this.servesLeft)).ToString();
        }
        else if (UnityEngine.PlayerPrefs.GetString("Language") == "Russian")
        {
            this.ballsLeftString = (Boo.Lang.Runtime.RuntimeServices.op_Addition(this.servesLeft, " ударов")).ToString();
        }
    }
    public virtual void Main()
	{
	}
}
