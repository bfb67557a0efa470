/*
 * Sets up one training entry in a career menu and hands its details to the career controller when
 * chosen. On start, it unlocks the button if the saved player level has reached myUnlockLevel, and
 * flags the controller when that level matches exactly. It then reads a purchase flag for this
 * skill from player prefs, with the key chosen by myTrainingIndex (1001 to 1020).
 * setTargetTrainingIndex copies the index and purchase state into the controller, so it gives the
 * saved state only after Start has run. Awake separately takes a snapshot of the player's training
 * credits.
 */
using System;
[Serializable]
public class trainingSkillManager : UnityEngine.MonoBehaviour
{
    public string keyWord;
    public UISprite myLockSprite;
    public UILabel myLabel;
    public UIButton myButton;
    /// <summary>
    /// Compared with the saved player level: reaching it unlocks the entry, and matching it exactly
    /// marks new training as available.
    /// </summary>
    public int myUnlockLevel;
    public bool unlocked;
    /// <summary>
    /// Set from the saved flag in Start. If that flag holds neither recognised code, this keeps its
    /// existing value, which is false unless set on the component.
    /// </summary>
    public bool isPurchased;
    /// <summary>
    /// Must be assigned, because Start writes to it whenever the levels match and
    /// setTargetTrainingIndex always writes to it.
    /// </summary>
    public careerControl careerController;
    /// <summary>
    /// Chooses which purchase key Start reads. It uses the same 1001 to 1020 numbering that
    /// trainingControl uses to pick a drill.
    /// </summary>
    public int myTrainingIndex;
    /// <summary>
    /// A one-time snapshot taken in Awake. Later changes to the pref are not reflected here.
    /// </summary>
    public int trainingCreditsAvailable;
    public virtual void Awake()
    {
        // Awake runs before any Start, so the credit count is already in place when Start runs on
        // this or other objects. A missing key gives 0 credits.
        this.trainingCreditsAvailable = UnityEngine.PlayerPrefs.GetInt("player1trainingCredits");
    }
    public virtual void Start()
    {
        // A missing key reads as 0, so any entry with myUnlockLevel above 0 starts locked on a
        // fresh save.
        int gameLevel = UnityEngine.PlayerPrefs.GetInt("player1gameLevel");
        if (gameLevel >= this.myUnlockLevel)
        {
            this.unlocked = true;
        }
        else
        {
            this.unlocked = false;
        }
        // Only an exact match sets the flag. With myUnlockLevel 5, level 5 sets it and level 6
        // does not. This code only ever sets it to true, so any one matching entry is enough.
        if (gameLevel == this.myUnlockLevel)
        {
            this.careerController.newTrainingAvailable = true;
        }
        // The same lock display as the other training buttons: disabled, lock icon shown, label at
        // 75% alpha.
        if (!this.unlocked)
        {
            this.myButton.isEnabled = false;
            this.myLockSprite.enabled = true;
            ((UIWidget)this.myLabel).color = new UnityEngine.Color(1f, 1f, 1f, 0.75f);
        }
        else
        {
            this.myButton.isEnabled = true;
            this.myLockSprite.enabled = false;
            ((UIWidget)this.myLabel).color = new UnityEngine.Color(1f, 1f, 1f, 1f);
        }
        // Purchase flags use two codes: 22222 means bought and 11111 means not bought. Any other
        // value, including 0 from a missing key, logs a warning and leaves isPurchased unchanged.
        // For example, on a fresh save the read gives 0, a warning is logged, and isPurchased
        // stays false. Indices outside 1001 to 1020 read nothing and log nothing.
        if (this.myTrainingIndex == 1001)
        {
            // The pref is read once per code it is compared with, and a value matching neither
            // code falls through to the warning.
            if (UnityEngine.PlayerPrefs.GetInt("player1power1Skill_fh_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1power1Skill_fh_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                // The warning names the training index rather than the pref key, so the key has to
                // be traced back through this chain.
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1002)
        {
            // 1001 to 1003 read the "_fh" keys in the order power1, accuracy, power2.
            if (UnityEngine.PlayerPrefs.GetInt("player1accuracySkill_fh_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1accuracySkill_fh_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1003)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1power2Skill_fh_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1power2Skill_fh_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1004)
        {
            // 1004 to 1006 read the matching "_bh" keys in the same power1, accuracy, power2
            // order.
            if (UnityEngine.PlayerPrefs.GetInt("player1power1Skill_bh_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1power1Skill_bh_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1005)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1accuracySkill_bh_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1accuracySkill_bh_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1006)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1power2Skill_bh_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1power2Skill_bh_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1007)
        {
            // 1007 and 1008 read the two servePowerSkill keys. In trainingControl, both start the
            // same drill.
            if (UnityEngine.PlayerPrefs.GetInt("player1servePowerSkill1_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1servePowerSkill1_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1008)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1servePowerSkill2_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1servePowerSkill2_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1009)
        {
            // 1009 and 1010 read the two speedSkill keys, and they also share one drill in
            // trainingControl.
            if (UnityEngine.PlayerPrefs.GetInt("player1speedSkill1_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1speedSkill1_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1010)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1speedSkill2_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1speedSkill2_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1011)
        {
            // 1011 to 1013 read the "_volley" keys in the same power1, accuracy, power2 order.
            if (UnityEngine.PlayerPrefs.GetInt("player1power1Skill_volley_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1power1Skill_volley_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1012)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1accuracySkill_volley_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1accuracySkill_volley_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1013)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1power2Skill_volley_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1power2Skill_volley_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1014)
        {
            // From 1014 on, each index has its own single key, even where trainingControl gives
            // two indices one drill.
            if (UnityEngine.PlayerPrefs.GetInt("player1returnSkill_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1returnSkill_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1015)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1passingShotSkill_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1passingShotSkill_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1016)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1accuracySkill_lunge_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1accuracySkill_lunge_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1017)
        {
            // 1017 and 1020 start the same drill in trainingControl, but their purchase states are
            // stored under separate overhead keys.
            if (UnityEngine.PlayerPrefs.GetInt("player1overheadPowerSkill_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1overheadPowerSkill_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1018)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1lobSkill_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1lobSkill_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1019)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1dropshotSkill_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1dropshotSkill_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
        else if (this.myTrainingIndex == 1020)
        {
            if (UnityEngine.PlayerPrefs.GetInt("player1overheadAccuracySkill_bought") == 22222)
            {
                this.isPurchased = true;
            }
            else if (UnityEngine.PlayerPrefs.GetInt("player1overheadAccuracySkill_bought") == 11111)
            {
                this.isPurchased = false;
            }
            else
            {
                UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition("Not valid Player Pref. Index = ", this.myTrainingIndex));
            }
        }
    }
    public virtual void setTargetTrainingIndex()
    {
        // Overwrites the controller's current selection, so the last entry to call this sets both
        // the index and the purchase state.
        this.careerController.currentTrainingIndex = this.myTrainingIndex;
        this.careerController.alreadyPurchased = this.isPurchased;
    }
    public virtual void Main()
	{
	}
}
