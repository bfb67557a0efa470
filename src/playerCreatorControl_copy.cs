/*
 * Runs a character creator in which each appearance or play-style option is a small integer index.
 * The increase and decrease methods step an index with wrap-around and then push the change into
 * the scene through the label, texture, hair, model and animation refresh methods. The indices are
 * private fields seeded by the constructor, and every refresh method reads them instead of taking
 * arguments, so an index must be changed before its refresh runs. Texture and sprite choices are
 * made by building asset names from the indices; textures are loaded from Resources and sprite
 * names are assigned directly. saveAndExit turns the same indices into names and raw integers,
 * stores them in PlayerPrefs under player1 keys, and then sends the exitNow event to a PlayMaker
 * state machine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Fields are declared at the bottom of the class. Only the public fields can be set in the Unity
/// inspector. The private int indices are not serialized by Unity, so their starting values come
/// from the constructor alone.
/// </summary>
[Serializable]
public class playerCreatorControl_copy : MonoBehaviour
{
    /// <summary>
    /// Awake and Start are empty, so nothing applies the constructor's starting indices to the
    /// labels, textures or models when the object loads. The scene only changes once one of the
    /// increase or decrease methods runs.
    /// </summary>
    public virtual void Awake() {
    }
    
    public virtual void Start() {
    }
    
    /// <summary>
    /// Steps skinType through 1..4 with wrap-around, so 4 goes to 1. The label and the texture both
    /// read skinType, so the step must come before them. Skin does not affect any hair texture, so
    /// updateHair is not called here.
    /// </summary>
    public virtual void increaseSkin() {
        this.skinType++;
        if (this.skinType > 4) {
            this.skinType = 1;
        }
        this.updateLabels();
        this.updateTexture();
    }
    
    /// <summary>
    /// Mirror of increaseSkin. Here 1 wraps to 4, so pressing decrease on the first skin shows the
    /// last one.
    /// </summary>
    public virtual void decreaseSkin() {
        this.skinType--;
        if (this.skinType < 1) {
            this.skinType = 4;
        }
        this.updateLabels();
        this.updateTexture();
    }
    
    /// <summary>
    /// Rewrites the key of every option label from the current indices and calls Localize on each,
    /// so one call refreshes all eight labels whichever option changed. Each key is the option's
    /// prefix followed by its index; for example, hairType 3 gives hair3 and colorType 5 gives
    /// color5. An index with no matching branch keeps that label's previous key, and Localize still
    /// runs on it. The flag is not handled here, because updateFlag sets a sprite instead.
    /// </summary>
    public virtual void updateLabels() {
        if (this.skinType == 1) {
            this.skinLabel.key = "skin1";
        }
        else {
            if (this.skinType == 2) {
                this.skinLabel.key = "skin2";
            }
            else {
                if (this.skinType == 3) {
                    this.skinLabel.key = "skin3";
                }
                else {
                    if (this.skinType == 4) {
                        this.skinLabel.key = "skin4";
                    }
                }
            }
        }
        this.skinLabel.Localize();
        if (this.modelType == 1) {
            this.modelLabel.key = "model1";
        }
        else {
            if (this.modelType == 2) {
                this.modelLabel.key = "model2";
            }
        }
        this.modelLabel.Localize();
        if (this.colorType == 1) {
            this.colorLabel.key = "color1";
        }
        else {
            if (this.colorType == 2) {
                this.colorLabel.key = "color2";
            }
            else {
                if (this.colorType == 3) {
                    this.colorLabel.key = "color3";
                }
                else {
                    if (this.colorType == 4) {
                        this.colorLabel.key = "color4";
                    }
                    else {
                        if (this.colorType == 5) {
                            this.colorLabel.key = "color5";
                        }
                    }
                }
            }
        }
        this.colorLabel.Localize();
        if (this.hairType == 1) {
            this.hairLabel.key = "hair1";
        }
        else {
            if (this.hairType == 2) {
                this.hairLabel.key = "hair2";
            }
            else {
                if (this.hairType == 3) {
                    this.hairLabel.key = "hair3";
                }
                else {
                    if (this.hairType == 4) {
                        this.hairLabel.key = "hair4";
                    }
                    else {
                        if (this.hairType == 5) {
                            this.hairLabel.key = "hair5";
                        }
                    }
                }
            }
        }
        this.hairLabel.Localize();
        if (this.accessoryType == 1) {
            this.accessoryLabel.key = "accessory1";
        }
        else {
            if (this.accessoryType == 2) {
                this.accessoryLabel.key = "accessory2";
            }
            else {
                if (this.accessoryType == 3) {
                    this.accessoryLabel.key = "accessory3";
                }
                else {
                    if (this.accessoryType == 4) {
                        this.accessoryLabel.key = "accessory4";
                    }
                }
            }
        }
        this.accessoryLabel.Localize();
        if (this.hairColorType == 1) {
            this.hairColorLabel.key = "hairColor1";
        }
        else {
            if (this.hairColorType == 2) {
                this.hairColorLabel.key = "hairColor2";
            }
            else {
                if (this.hairColorType == 3) {
                    this.hairColorLabel.key = "hairColor3";
                }
            }
        }
        this.hairColorLabel.Localize();
        // The hand and backhand labels follow the same prefix-plus-index pattern. The same two
        // indices also choose the animator controller in actionAnimations.
        if (this.rightHandOrLeft == 1) {
            this.rightOrLeftLabel.key = "rightOrLeft1";
        }
        else {
            if (this.rightHandOrLeft == 2) {
                this.rightOrLeftLabel.key = "rightOrLeft2";
            }
        }
        this.rightOrLeftLabel.Localize();
        if (this.oneOrTwoHand == 1) {
            this.oneOrTwoLabel.key = "oneOrTwo1";
        }
        else {
            if (this.oneOrTwoHand == 2) {
                this.oneOrTwoLabel.key = "oneOrTwo2";
            }
        }
        this.oneOrTwoLabel.Localize();
    }
    
    /// <summary>
    /// Puts the body texture for the current skin and colour on the active body model. modelType
    /// picks the object: playerTshirtObject for 1 and playerTankObject for 2. The texture is loaded
    /// from Resources by the name Skin{skinType}_{colour}, with colours 1..5 mapping to Blue,
    /// Green, Purple, Red and Yellow; for example, skinType 3 with colorType 4 loads Skin3_Red.
    /// Only the selected model is changed, so the hidden body keeps its old texture until it is
    /// shown and this runs again.
    /// </summary>
    public virtual void updateTexture() {
        GameObject modelObject = default(GameObject);
        if (this.modelType == 1) {
            modelObject = this.playerTshirtObject;
        }
        else {
            if (this.modelType == 2) {
                modelObject = this.playerTankObject;
            }
        }
        // The outer test picks the skin number and the inner test the colour. A pair outside 1..4
        // and 1..5 matches no branch, no renderer is touched, and the texture stays as it was.
        if (this.skinType == 1) {
            // Renderer.material gives this renderer its own material instance, so setting
            // mainTexture does not change other renderers that share the original material asset.
            if (this.colorType == 1) {
                ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin1_Blue") as Texture;
            }
            else {
                if (this.colorType == 2) {
                    ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin1_Green") as Texture;
                }
                else {
                    if (this.colorType == 3) {
                        ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin1_Purple") as Texture;
                    }
                    else {
                        if (this.colorType == 4) {
                            ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin1_Red") as Texture;
                        }
                        else {
                            if (this.colorType == 5) {
                                ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin1_Yellow") as Texture;
                            }
                        }
                    }
                }
            }
        }
        else {
            if (this.skinType == 2) {
                if (this.colorType == 1) {
                    ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin2_Blue") as Texture;
                }
                else {
                    if (this.colorType == 2) {
                        ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin2_Green") as Texture;
                    }
                    else {
                        if (this.colorType == 3) {
                            ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin2_Purple") as Texture;
                        }
                        else {
                            if (this.colorType == 4) {
                                ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin2_Red") as Texture;
                            }
                            else {
                                if (this.colorType == 5) {
                                    ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin2_Yellow") as Texture;
                                }
                            }
                        }
                    }
                }
            }
            else {
                if (this.skinType == 3) {
                    if (this.colorType == 1) {
                        ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin3_Blue") as Texture;
                    }
                    else {
                        if (this.colorType == 2) {
                            ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin3_Green") as Texture;
                        }
                        else {
                            if (this.colorType == 3) {
                                ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin3_Purple") as Texture;
                            }
                            else {
                                if (this.colorType == 4) {
                                    ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin3_Red") as Texture;
                                }
                                else {
                                    if (this.colorType == 5) {
                                        ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin3_Yellow") as Texture;
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    if (this.skinType == 4) {
                        if (this.colorType == 1) {
                            ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin4_Blue") as Texture;
                        }
                        else {
                            if (this.colorType == 2) {
                                ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin4_Green") as Texture;
                            }
                            else {
                                if (this.colorType == 3) {
                                    ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin4_Purple") as Texture;
                                }
                                else {
                                    if (this.colorType == 4) {
                                        ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin4_Red") as Texture;
                                    }
                                    else {
                                        if (this.colorType == 5) {
                                            ((Renderer)((GameObject)modelObject).GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = Resources.Load("Skin4_Yellow") as Texture;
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
    
    /// <summary>
    /// Coroutine that steps modelType through 1..2 with wrap-around, refreshes the labels, and
    /// waits for updateModel to finish before applying the body texture. It must be started with
    /// StartCoroutine; calling it as a plain method only builds the iterator and runs none of the
    /// body. updateTexture comes last because the newly shown body still carries whatever texture
    /// it had when it was last active.
    /// </summary>
    public virtual IEnumerator increaseModel() {
        this.modelType++;
        if (this.modelType > 2) {
            this.modelType = 1;
        }
        this.updateLabels();
        // StartCoroutine runs updateModel at once up to its first yield, so the body swap, the
        // hair move and the racquet move happen right away. Yielding the returned Coroutine then
        // suspends this method until updateModel ends on the next frame.
        yield return this.StartCoroutine(this.updateModel());
        this.updateTexture();
    }
    
    /// <summary>
    /// Same steps as increaseModel. With only two models, decreasing and increasing reach the same
    /// result: 1 goes to 2 and 2 goes to 1.
    /// </summary>
    public virtual IEnumerator decreaseModel() {
        this.modelType--;
        if (this.modelType < 1) {
            this.modelType = 2;
        }
        this.updateLabels();
        yield return this.StartCoroutine(this.updateModel());
        this.updateTexture();
    }
    
    /// <summary>
    /// Shows one body and hides the other, moves the shared hair rig onto the shown body's head
    /// anchor, and then moves the racquet to the matching wrist. A modelType other than 1 or 2
    /// changes neither visibility nor the hair parent, but the racquet step and the one-frame yield
    /// still run.
    /// </summary>
    public virtual IEnumerator updateModel() {
        if (this.modelType == 1) {
            this.playerTankObject.SetActive(false);
            this.playerTshirtObject.SetActive(true);
            // Assigning transform.parent keeps the world pose, which would leave the hair where
            // the old head was. The three resets that follow zero the local offset, so the hair
            // sits exactly on the new head anchor with unit scale and no rotation.
            this.overallHairParent.transform.parent = this.tshirtDudeHeadTOP;
            this.overallHairParent.transform.localScale = new Vector3(1, 1, 1);
            this.overallHairParent.transform.localPosition = new Vector3(0, 0, 0);
            this.overallHairParent.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else {
            if (this.modelType == 2) {
                this.playerTshirtObject.SetActive(false);
                this.playerTankObject.SetActive(true);
                this.overallHairParent.transform.parent = this.tankDudeHeadTOP;
                this.overallHairParent.transform.localScale = new Vector3(1, 1, 1);
                this.overallHairParent.transform.localPosition = new Vector3(0, 0, 0);
                this.overallHairParent.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }
        // Runs after the swap, so moveRacquetToActiveModel reads the new modelType and chooses
        // between the new body's wrists.
        this.moveRacquetToActiveModel();
        // Yielding null ends this coroutine on the next frame. increaseModel and decreaseModel
        // wait for that end before they call updateTexture.
        yield return null;
    }
    
    /// <summary>
    /// Keeps the racquet in the same hand across a model swap. It reads which wrist holds the
    /// racquet now, keeps that side, and picks the same side's wrist on the body selected by
    /// modelType; any modelType other than 1 picks a tank wrist. If the racquet is on none of the
    /// four wrists, for example before actionAnimations has first placed it, the method returns and
    /// leaves it where it is.
    /// </summary>
    private void moveRacquetToActiveModel() {
        Transform wrist = this.racquet.transform.parent;
        if (wrist == this.tshirtDudeRightWrist || wrist == this.tankDudeRightWrist) {
            wrist = this.modelType == 1 ? this.tshirtDudeRightWrist : this.tankDudeRightWrist;
        }
        else {
            if (wrist == this.tshirtDudeLeftWrist || wrist == this.tankDudeLeftWrist) {
                wrist = this.modelType == 1 ? this.tshirtDudeLeftWrist : this.tankDudeLeftWrist;
            }
            else {
                return;
            }
        }
        // The local position and rotation are captured before reparenting because setting the
        // parent keeps the world pose and would rewrite them. Restoring them afterwards gives the
        // racquet the same offset from the new wrist as from the old one. For example, a racquet
        // on the t-shirt body's left wrist moves, when modelType becomes 2, to the tank body's
        // left wrist with its old local offset.
        Vector3 position = this.racquet.transform.localPosition;
        Vector3 angles = this.racquet.transform.localEulerAngles;
        this.racquet.transform.parent = wrist;
        this.racquet.transform.localPosition = position;
        this.racquet.transform.localEulerAngles = angles;
    }
    
    /// <summary>
    /// Steps colorType through 1..5 with wrap-around. Colour feeds both the body texture and the
    /// hair or cap texture, where colour 4 selects the Red variant and the other colours the Blue
    /// one, so both updateTexture and updateHair run.
    /// </summary>
    public virtual void increaseColor() {
        this.colorType++;
        if (this.colorType > 5) {
            this.colorType = 1;
        }
        this.updateLabels();
        this.updateTexture();
        this.updateHair();
    }
    
    /// <summary>
    /// Mirror of increaseColor. Here 1 wraps to 5, and the same three refreshes follow.
    /// </summary>
    public virtual void decreaseColor() {
        this.colorType--;
        if (this.colorType < 1) {
            this.colorType = 5;
        }
        this.updateLabels();
        this.updateTexture();
        this.updateHair();
    }
    
    /// <summary>
    /// Steps hairType through 1..5 with wrap-around. The body texture does not depend on hair, so
    /// only the labels and the hair are refreshed.
    /// </summary>
    public virtual void increaseHair() {
        this.hairType++;
        if (this.hairType > 5) {
            this.hairType = 1;
        }
        this.updateLabels();
        this.updateHair();
    }
    
    /// <summary>
    /// Mirror of increaseHair. Here 1 wraps to 5.
    /// </summary>
    public virtual void decreaseHair() {
        this.hairType--;
        if (this.hairType < 1) {
            this.hairType = 5;
        }
        this.updateLabels();
        this.updateHair();
    }
    
    /// <summary>
    /// Steps accessoryType through 1..2, so increase and decrease both toggle between the two
    /// values. The value reaches the scene only through updateHair, which passes it to the active
    /// hair object's hairAccessory.updateProp.
    /// </summary>
    public virtual void increaseAccessory() {
        this.accessoryType++;
        if (this.accessoryType > 2) {
            this.accessoryType = 1;
        }
        this.updateLabels();
        this.updateHair();
    }
    
    /// <summary>
    /// Same toggle as increaseAccessory: 1 becomes 2 and 2 becomes 1.
    /// </summary>
    public virtual void decreaseAccessory() {
        this.accessoryType--;
        if (this.accessoryType < 1) {
            this.accessoryType = 2;
        }
        this.updateLabels();
        this.updateHair();
    }
    
    /// <summary>
    /// Shows exactly one of the five hair objects, tells it which accessory to show, and retextures
    /// its hair and prop. All five are switched off first so the previous style never stays visible
    /// next to the new one. The texture name comes from style, hair colour and kit colour: styles 1
    /// and 2 share the Short set, style 3 uses Long, style 4 always uses hairBandanaTexture, and
    /// style 5 uses a Cap texture chosen by kit colour alone.
    /// </summary>
    public virtual void updateHair() {
        this.hair1.SetActive(false);
        this.hair2.SetActive(false);
        this.hair3.SetActive(false);
        this.hair4.SetActive(false);
        this.hair5.SetActive(false);
        GameObject hairObject = default(GameObject);
        if (this.hairType == 1) {
            hairObject = this.hair1;
        }
        else {
            if (this.hairType == 2) {
                hairObject = this.hair2;
            }
            else {
                if (this.hairType == 3) {
                    hairObject = this.hair3;
                }
                else {
                    if (this.hairType == 4) {
                        hairObject = this.hair4;
                    }
                    else {
                        if (this.hairType == 5) {
                            hairObject = this.hair5;
                        }
                    }
                }
            }
        }
        ((GameObject)hairObject).SetActive(true);
        // Each hair object must carry a hairAccessory component. Its myHair and prop1 references
        // are the renderers that receive the texture at the end of this method.
        hairAccessory hairAccy = (hairAccessory)((GameObject)hairObject).GetComponent(typeof(hairAccessory));
        // Runs on every refresh, not only when the accessory changes, so a newly shown hair object
        // also receives the current accessory.
        hairAccy.updateProp(this.accessoryType);
        Texture loadHairColor = default(Texture);
        // Hair colours 1..3 map to Blonde, Brown and Black. Colour 4 picks a Red texture and
        // colours 1, 2, 3 and 5 pick Blue. For example, hairType 2 with hairColorType 2 and
        // colorType 4 loads Short_Brown_Red, while the same choice with colorType 5 loads
        // Short_Brown_Blue.
        if (this.hairType == 1 || this.hairType == 2) {
            if (this.hairColorType == 1) {
                if (this.colorType == 1) {
                    loadHairColor = ((Texture)Resources.Load("Short_Blonde_Blue"));
                }
                else {
                    if (this.colorType == 2) {
                        loadHairColor = ((Texture)Resources.Load("Short_Blonde_Blue"));
                    }
                    else {
                        if (this.colorType == 3) {
                            loadHairColor = ((Texture)Resources.Load("Short_Blonde_Blue"));
                        }
                        else {
                            if (this.colorType == 4) {
                                loadHairColor = ((Texture)Resources.Load("Short_Blonde_Red"));
                            }
                            else {
                                if (this.colorType == 5) {
                                    loadHairColor = ((Texture)Resources.Load("Short_Blonde_Blue"));
                                }
                            }
                        }
                    }
                }
            }
            else {
                if (this.hairColorType == 2) {
                    if (this.colorType == 1) {
                        loadHairColor = ((Texture)Resources.Load("Short_Brown_Blue"));
                    }
                    else {
                        if (this.colorType == 2) {
                            loadHairColor = ((Texture)Resources.Load("Short_Brown_Blue"));
                        }
                        else {
                            if (this.colorType == 3) {
                                loadHairColor = ((Texture)Resources.Load("Short_Brown_Blue"));
                            }
                            else {
                                if (this.colorType == 4) {
                                    loadHairColor = ((Texture)Resources.Load("Short_Brown_Red"));
                                }
                                else {
                                    if (this.colorType == 5) {
                                        loadHairColor = ((Texture)Resources.Load("Short_Brown_Blue"));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    if (this.hairColorType == 3) {
                        // For black hair, Red or Blue is chosen by a single test. Any colorType
                        // except 4 therefore gives Short_Black_Blue, even a value outside 1..5
                        // that the blonde and brown branches would leave unmatched.
                        loadHairColor = ((Texture)Resources.Load(this.colorType == 4 ? "Short_Black_Red" : "Short_Black_Blue"));
                    }
                }
            }
        }
        else {
            // Long hair follows the same colour rules as the short styles, with the Long prefix.
            // For example, hairColorType 1 with colorType 4 loads Long_Blonde_Red.
            if (this.hairType == 3) {
                if (this.hairColorType == 1) {
                    if (this.colorType == 1) {
                        loadHairColor = ((Texture)Resources.Load("Long_Blonde_Blue"));
                    }
                    else {
                        if (this.colorType == 2) {
                            loadHairColor = ((Texture)Resources.Load("Long_Blonde_Blue"));
                        }
                        else {
                            if (this.colorType == 3) {
                                loadHairColor = ((Texture)Resources.Load("Long_Blonde_Blue"));
                            }
                            else {
                                if (this.colorType == 4) {
                                    loadHairColor = ((Texture)Resources.Load("Long_Blonde_Red"));
                                }
                                else {
                                    if (this.colorType == 5) {
                                        loadHairColor = ((Texture)Resources.Load("Long_Blonde_Blue"));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    if (this.hairColorType == 2) {
                        if (this.colorType == 1) {
                            loadHairColor = ((Texture)Resources.Load("Long_Brown_Blue"));
                        }
                        else {
                            if (this.colorType == 2) {
                                loadHairColor = ((Texture)Resources.Load("Long_Brown_Blue"));
                            }
                            else {
                                if (this.colorType == 3) {
                                    loadHairColor = ((Texture)Resources.Load("Long_Brown_Blue"));
                                }
                                else {
                                    if (this.colorType == 4) {
                                        loadHairColor = ((Texture)Resources.Load("Long_Brown_Red"));
                                    }
                                    else {
                                        if (this.colorType == 5) {
                                            loadHairColor = ((Texture)Resources.Load("Long_Brown_Blue"));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else {
                        if (this.hairColorType == 3) {
                            loadHairColor = ((Texture)Resources.Load(this.colorType == 4 ? "Long_Black_Red" : "Long_Black_Blue"));
                        }
                    }
                }
            }
            else {
                // Style 4 uses the same texture for hair colours 1 to 3 with every kit colour.
                if (this.hairType == 4) {
                    if (this.hairColorType == 1) {
                        if (this.colorType == 1) {
                            loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                        }
                        else {
                            if (this.colorType == 2) {
                                loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                            }
                            else {
                                if (this.colorType == 3) {
                                    loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                                }
                                else {
                                    if (this.colorType == 4) {
                                        loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                                    }
                                    else {
                                        if (this.colorType == 5) {
                                            loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else {
                        if (this.hairColorType == 2) {
                            if (this.colorType == 1) {
                                loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                            }
                            else {
                                if (this.colorType == 2) {
                                    loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                                }
                                else {
                                    if (this.colorType == 3) {
                                        loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                                    }
                                    else {
                                        if (this.colorType == 4) {
                                            loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                                        }
                                        else {
                                            if (this.colorType == 5) {
                                                loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            if (this.hairColorType == 3) {
                                loadHairColor = ((Texture)Resources.Load("hairBandanaTexture"));
                            }
                        }
                    }
                }
                else {
                    // The cap ignores hairColorType. colorType 4 gives Cap_Red, and colours 1, 2,
                    // 3 and 5 give Cap_Blue.
                    if (this.hairType == 5) {
                        if (this.colorType == 1) {
                            loadHairColor = ((Texture)Resources.Load("Cap_Blue"));
                        }
                        else {
                            if (this.colorType == 2) {
                                loadHairColor = ((Texture)Resources.Load("Cap_Blue"));
                            }
                            else {
                                if (this.colorType == 3) {
                                    loadHairColor = ((Texture)Resources.Load("Cap_Blue"));
                                }
                                else {
                                    if (this.colorType == 4) {
                                        loadHairColor = ((Texture)Resources.Load("Cap_Red"));
                                    }
                                    else {
                                        if (this.colorType == 5) {
                                            loadHairColor = ((Texture)Resources.Load("Cap_Blue"));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // This is null when Resources.Load finds no asset or no branch above matched, for example
        // a hairType outside 1..5. In that case the hair and prop keep their current
        // texture. myHair may be null and is checked; prop1 is written without a check.
        if (((Texture)loadHairColor) != null) {
            if (hairAccy.myHair != null) {
                ((Renderer)hairAccy.myHair.GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = loadHairColor;
            }
            ((Renderer)hairAccy.prop1.GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = loadHairColor;
        }
    }
    
    /// <summary>
    /// Steps hairColorType through 1..3 with wrap-around. It only changes the texture name chosen
    /// in updateHair, so for styles 4 and 5 nothing visible changes because their textures do not
    /// depend on it; the label still updates.
    /// </summary>
    public virtual void increaseHairColor() {
        this.hairColorType++;
        if (this.hairColorType > 3) {
            this.hairColorType = 1;
        }
        this.updateLabels();
        this.updateHair();
    }
    
    /// <summary>
    /// Mirror of increaseHairColor. Here 1 wraps to 3.
    /// </summary>
    public virtual void decreaseHairColor() {
        this.hairColorType--;
        if (this.hairColorType < 1) {
            this.hairColorType = 3;
        }
        this.updateLabels();
        this.updateHair();
    }
    
    /// <summary>
    /// Applies the play-style choice to both bodies at once by putting the same action controller
    /// on the Animator of both the tank and the t-shirt parents, so a later model switch needs no
    /// animator change. It then puts the racquet on the active body's wrist for the chosen hand at
    /// a fixed local offset. The controller comes from hand and backhand together; for example,
    /// rightHandOrLeft 2 with oneOrTwoHand 1 selects actionAnimatorLH1H.
    /// </summary>
    public virtual void actionAnimations() {
        // The Animator sits on the parent objects, while the Renderer used by updateTexture sits
        // on the model objects. Both parents are set whether or not they are currently active.
        Animator tankDudeAnimation = (Animator)this.playerTankParent.GetComponent(typeof(Animator));
        if (this.rightHandOrLeft == 1) {
            if (this.oneOrTwoHand == 1) {
                tankDudeAnimation.runtimeAnimatorController = this.actionAnimatorRH1H;
            }
            else {
                if (this.oneOrTwoHand == 2) {
                    tankDudeAnimation.runtimeAnimatorController = this.actionAnimatorRH2H;
                }
            }
        }
        else {
            if (this.rightHandOrLeft == 2) {
                if (this.oneOrTwoHand == 1) {
                    tankDudeAnimation.runtimeAnimatorController = this.actionAnimatorLH1H;
                }
                else {
                    if (this.oneOrTwoHand == 2) {
                        tankDudeAnimation.runtimeAnimatorController = this.actionAnimatorLH2H;
                    }
                }
            }
        }
        Animator tshirtDudeAnimation = (Animator)this.playerTshirtParent.GetComponent(typeof(Animator));
        if (this.rightHandOrLeft == 1) {
            if (this.oneOrTwoHand == 1) {
                tshirtDudeAnimation.runtimeAnimatorController = this.actionAnimatorRH1H;
            }
            else {
                if (this.oneOrTwoHand == 2) {
                    tshirtDudeAnimation.runtimeAnimatorController = this.actionAnimatorRH2H;
                }
            }
        }
        else {
            if (this.rightHandOrLeft == 2) {
                if (this.oneOrTwoHand == 1) {
                    tshirtDudeAnimation.runtimeAnimatorController = this.actionAnimatorLH1H;
                }
                else {
                    if (this.oneOrTwoHand == 2) {
                        tshirtDudeAnimation.runtimeAnimatorController = this.actionAnimatorLH2H;
                    }
                }
            }
        }
        // Setting transform.parent keeps the world pose, so the local position and rotation are
        // then overwritten with fixed values measured from the wrist. Both bodies use the same
        // right-hand values, and both use the same left-hand values.
        if (this.rightHandOrLeft == 1) {
            if (this.modelType == 1) {
                this.racquet.transform.parent = this.tshirtDudeRightWrist;
                this.racquet.transform.localPosition = new Vector3(-0.01111173f, -0.05193311f, 0.01447231f);
                this.racquet.transform.localEulerAngles = new Vector3(288.0959f, 140.8834f, 199.9177f);
            }
            else {
                if (this.modelType == 2) {
                    this.racquet.transform.parent = this.tankDudeRightWrist;
                    this.racquet.transform.localPosition = new Vector3(-0.01111173f, -0.05193311f, 0.01447231f);
                    this.racquet.transform.localEulerAngles = new Vector3(288.0959f, 140.8834f, 199.9177f);
                }
            }
        }
        else {
            if (this.rightHandOrLeft == 2) {
                if (this.modelType == 1) {
                    this.racquet.transform.parent = this.tshirtDudeLeftWrist;
                    this.racquet.transform.localPosition = new Vector3(0.01108122f, -0.04445047f, 0.04253265f);
                    // Euler angles outside 0..360 are accepted. 578.2184 gives the same rotation
                    // about that axis as 218.2184.
                    this.racquet.transform.localEulerAngles = new Vector3(-77.27258f, 578.2184f, -196.8407f);
                }
                else {
                    if (this.modelType == 2) {
                        this.racquet.transform.parent = this.tankDudeLeftWrist;
                        this.racquet.transform.localPosition = new Vector3(0.01108122f, -0.04445047f, 0.04253265f);
                        this.racquet.transform.localEulerAngles = new Vector3(-77.27258f, 578.2184f, -196.8407f);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Puts the idle controller on both bodies' Animators, replacing any action controller set by
    /// actionAnimations. Unlike actionAnimations it does not move the racquet, which stays on
    /// whichever wrist it was last put.
    /// </summary>
    public virtual void idleAnimations() {
        Animator tankDudeAnimation = (Animator)this.playerTankParent.GetComponent(typeof(Animator));
        tankDudeAnimation.runtimeAnimatorController = this.idleAnimator;
        Animator tshirtDudeAnimation = (Animator)this.playerTshirtParent.GetComponent(typeof(Animator));
        tshirtDudeAnimation.runtimeAnimatorController = this.idleAnimator;
    }
    
    /// <summary>
    /// Toggles rightHandOrLeft between 1 and 2, refreshes the labels, and lets actionAnimations
    /// swap the controllers and move the racquet to the other wrist. For valid indices
    /// actionAnimations always assigns an action controller, so this leaves both bodies on an
    /// action controller even if idleAnimations ran earlier.
    /// </summary>
    public virtual void increaseHand() {
        this.rightHandOrLeft++;
        if (this.rightHandOrLeft > 2) {
            this.rightHandOrLeft = 1;
        }
        this.updateLabels();
        this.actionAnimations();
    }
    
    /// <summary>
    /// Same toggle as increaseHand, because the index has only two values.
    /// </summary>
    public virtual void decreaseHand() {
        this.rightHandOrLeft--;
        if (this.rightHandOrLeft < 1) {
            this.rightHandOrLeft = 2;
        }
        this.updateLabels();
        this.actionAnimations();
    }
    
    /// <summary>
    /// Toggles oneOrTwoHand between 1 and 2. actionAnimations then picks the 1H or 2H controller
    /// for the current hand and also puts the racquet back at that hand's fixed offset.
    /// </summary>
    public virtual void increaseBackhand() {
        this.oneOrTwoHand++;
        if (this.oneOrTwoHand > 2) {
            this.oneOrTwoHand = 1;
        }
        this.updateLabels();
        this.actionAnimations();
    }
    
    /// <summary>
    /// Same toggle as increaseBackhand.
    /// </summary>
    public virtual void decreaseBackhand() {
        this.oneOrTwoHand--;
        if (this.oneOrTwoHand < 1) {
            this.oneOrTwoHand = 2;
        }
        this.updateLabels();
        this.actionAnimations();
    }
    
    /// <summary>
    /// Steps flagIndex through 1..11 with wrap-around, so 11 returns to 1. The flag has no
    /// localized label, so only updateFlag runs.
    /// </summary>
    public virtual void increaseFlag() {
        this.flagIndex++;
        if (this.flagIndex > 11) {
            this.flagIndex = 1;
        }
        this.updateFlag();
    }
    
    /// <summary>
    /// Mirror of increaseFlag. Here 1 wraps to 11.
    /// </summary>
    public virtual void decreaseFlag() {
        this.flagIndex--;
        if (this.flagIndex < 1) {
            this.flagIndex = 11;
        }
        this.updateFlag();
    }
    
    /// <summary>
    /// Sets the flag sprite's name from flagIndex. This list must stay in step with the one in
    /// saveAndExit, which stores the same name for the same index; for example, index 9 gives
    /// southKorea in both. ToString on a string literal returns that same string. An index outside
    /// 1..11 leaves the current sprite.
    /// </summary>
    public virtual void updateFlag() {
        if (this.flagIndex == 1) {
            this.flagSprite.spriteName = "USA".ToString();
        }
        else {
            if (this.flagIndex == 2) {
                this.flagSprite.spriteName = "Australia".ToString();
            }
            else {
                if (this.flagIndex == 3) {
                    this.flagSprite.spriteName = "canada".ToString();
                }
                else {
                    if (this.flagIndex == 4) {
                        this.flagSprite.spriteName = "china".ToString();
                    }
                    else {
                        if (this.flagIndex == 5) {
                            this.flagSprite.spriteName = "french".ToString();
                        }
                        else {
                            if (this.flagIndex == 6) {
                                this.flagSprite.spriteName = "german".ToString();
                            }
                            else {
                                if (this.flagIndex == 7) {
                                    this.flagSprite.spriteName = "italy".ToString();
                                }
                                else {
                                    if (this.flagIndex == 8) {
                                        this.flagSprite.spriteName = "japan".ToString();
                                    }
                                    else {
                                        if (this.flagIndex == 9) {
                                            this.flagSprite.spriteName = "southKorea".ToString();
                                        }
                                        else {
                                            if (this.flagIndex == 10) {
                                                this.flagSprite.spriteName = "spain".ToString();
                                            }
                                            else {
                                                if (this.flagIndex == 11) {
                                                    this.flagSprite.spriteName = "UK".ToString();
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
    
    /// <summary>
    /// Turns the current choices into stored settings and then leaves the creator. Texture and flag
    /// names are rebuilt with the same rules as updateTexture, updateHair and updateFlag rather
    /// than read back from the scene, so those methods and this one must change together. Model,
    /// hair style, accessory, hand and backhand are stored as raw indices, and the name is taken
    /// from the public playerName field as it stands.
    /// </summary>
    public virtual void saveAndExit() {
        String skinSave = default(String);
        // Same mapping as updateTexture, so the saved name is the texture the body shows. For
        // example, skinType 2 with colorType 3 saves Skin2_Purple.
        if (this.skinType == 1) {
            if (this.colorType == 1) {
                skinSave = "Skin1_Blue".ToString();
            }
            else {
                if (this.colorType == 2) {
                    skinSave = "Skin1_Green".ToString();
                }
                else {
                    if (this.colorType == 3) {
                        skinSave = "Skin1_Purple".ToString();
                    }
                    else {
                        if (this.colorType == 4) {
                            skinSave = "Skin1_Red".ToString();
                        }
                        else {
                            if (this.colorType == 5) {
                                skinSave = "Skin1_Yellow".ToString();
                            }
                        }
                    }
                }
            }
        }
        else {
            if (this.skinType == 2) {
                if (this.colorType == 1) {
                    skinSave = "Skin2_Blue".ToString();
                }
                else {
                    if (this.colorType == 2) {
                        skinSave = "Skin2_Green".ToString();
                    }
                    else {
                        if (this.colorType == 3) {
                            skinSave = "Skin2_Purple".ToString();
                        }
                        else {
                            if (this.colorType == 4) {
                                skinSave = "Skin2_Red".ToString();
                            }
                            else {
                                if (this.colorType == 5) {
                                    skinSave = "Skin2_Yellow".ToString();
                                }
                            }
                        }
                    }
                }
            }
            else {
                if (this.skinType == 3) {
                    if (this.colorType == 1) {
                        skinSave = "Skin3_Blue".ToString();
                    }
                    else {
                        if (this.colorType == 2) {
                            skinSave = "Skin3_Green".ToString();
                        }
                        else {
                            if (this.colorType == 3) {
                                skinSave = "Skin3_Purple".ToString();
                            }
                            else {
                                if (this.colorType == 4) {
                                    skinSave = "Skin3_Red".ToString();
                                }
                                else {
                                    if (this.colorType == 5) {
                                        skinSave = "Skin3_Yellow".ToString();
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    if (this.skinType == 4) {
                        if (this.colorType == 1) {
                            skinSave = "Skin4_Blue".ToString();
                        }
                        else {
                            if (this.colorType == 2) {
                                skinSave = "Skin4_Green".ToString();
                            }
                            else {
                                if (this.colorType == 3) {
                                    skinSave = "Skin4_Purple".ToString();
                                }
                                else {
                                    if (this.colorType == 4) {
                                        skinSave = "Skin4_Red".ToString();
                                    }
                                    else {
                                        if (this.colorType == 5) {
                                            skinSave = "Skin4_Yellow".ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Same mapping as updateHair, although black hair is written out colour by colour here
        // instead of with one test. For colours 1..5 the results match; for example, hairType 1
        // with hairColorType 3 and colorType 4 saves Short_Black_Red.
        String hairColorSave = default(String);
        if (this.hairType == 1 || this.hairType == 2) {
            if (this.hairColorType == 1) {
                if (this.colorType == 1) {
                    hairColorSave = "Short_Blonde_Blue".ToString();
                }
                else {
                    if (this.colorType == 2) {
                        hairColorSave = "Short_Blonde_Blue".ToString();
                    }
                    else {
                        if (this.colorType == 3) {
                            hairColorSave = "Short_Blonde_Blue".ToString();
                        }
                        else {
                            if (this.colorType == 4) {
                                hairColorSave = "Short_Blonde_Red".ToString();
                            }
                            else {
                                if (this.colorType == 5) {
                                    hairColorSave = "Short_Blonde_Blue".ToString();
                                }
                            }
                        }
                    }
                }
            }
            else {
                if (this.hairColorType == 2) {
                    if (this.colorType == 1) {
                        hairColorSave = "Short_Brown_Blue".ToString();
                    }
                    else {
                        if (this.colorType == 2) {
                            hairColorSave = "Short_Brown_Blue".ToString();
                        }
                        else {
                            if (this.colorType == 3) {
                                hairColorSave = "Short_Brown_Blue".ToString();
                            }
                            else {
                                if (this.colorType == 4) {
                                    hairColorSave = "Short_Brown_Red".ToString();
                                }
                                else {
                                    if (this.colorType == 5) {
                                        hairColorSave = "Short_Brown_Blue".ToString();
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    if (this.hairColorType == 3) {
                        if (this.colorType == 1) {
                            hairColorSave = "Short_Black_Blue".ToString();
                        }
                        else {
                            if (this.colorType == 2) {
                                hairColorSave = "Short_Black_Blue".ToString();
                            }
                            else {
                                if (this.colorType == 3) {
                                    hairColorSave = "Short_Black_Blue".ToString();
                                }
                                else {
                                    if (this.colorType == 4) {
                                        hairColorSave = "Short_Black_Red".ToString();
                                    }
                                    else {
                                        if (this.colorType == 5) {
                                            hairColorSave = "Short_Black_Blue".ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else {
            if (this.hairType == 3) {
                if (this.hairColorType == 1) {
                    if (this.colorType == 1) {
                        hairColorSave = "Long_Blonde_Blue".ToString();
                    }
                    else {
                        if (this.colorType == 2) {
                            hairColorSave = "Long_Blonde_Blue".ToString();
                        }
                        else {
                            if (this.colorType == 3) {
                                hairColorSave = "Long_Blonde_Blue".ToString();
                            }
                            else {
                                if (this.colorType == 4) {
                                    hairColorSave = "Long_Blonde_Red".ToString();
                                }
                                else {
                                    if (this.colorType == 5) {
                                        hairColorSave = "Long_Blonde_Blue".ToString();
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    if (this.hairColorType == 2) {
                        if (this.colorType == 1) {
                            hairColorSave = "Long_Brown_Blue".ToString();
                        }
                        else {
                            if (this.colorType == 2) {
                                hairColorSave = "Long_Brown_Blue".ToString();
                            }
                            else {
                                if (this.colorType == 3) {
                                    hairColorSave = "Long_Brown_Blue".ToString();
                                }
                                else {
                                    if (this.colorType == 4) {
                                        hairColorSave = "Long_Brown_Red".ToString();
                                    }
                                    else {
                                        if (this.colorType == 5) {
                                            hairColorSave = "Long_Brown_Blue".ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else {
                        if (this.hairColorType == 3) {
                            if (this.colorType == 1) {
                                hairColorSave = "Long_Black_Blue".ToString();
                            }
                            else {
                                if (this.colorType == 2) {
                                    hairColorSave = "Long_Black_Blue".ToString();
                                }
                                else {
                                    if (this.colorType == 3) {
                                        hairColorSave = "Long_Black_Blue".ToString();
                                    }
                                    else {
                                        if (this.colorType == 4) {
                                            hairColorSave = "Long_Black_Red".ToString();
                                        }
                                        else {
                                            if (this.colorType == 5) {
                                                hairColorSave = "Long_Black_Blue".ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else {
                if (this.hairType == 4) {
                    if (this.hairColorType == 1) {
                        if (this.colorType == 1) {
                            hairColorSave = "hairBandanaTexture".ToString();
                        }
                        else {
                            if (this.colorType == 2) {
                                hairColorSave = "hairBandanaTexture".ToString();
                            }
                            else {
                                if (this.colorType == 3) {
                                    hairColorSave = "hairBandanaTexture".ToString();
                                }
                                else {
                                    if (this.colorType == 4) {
                                        hairColorSave = "hairBandanaTexture".ToString();
                                    }
                                    else {
                                        if (this.colorType == 5) {
                                            hairColorSave = "hairBandanaTexture".ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else {
                        if (this.hairColorType == 2) {
                            if (this.colorType == 1) {
                                hairColorSave = "hairBandanaTexture".ToString();
                            }
                            else {
                                if (this.colorType == 2) {
                                    hairColorSave = "hairBandanaTexture".ToString();
                                }
                                else {
                                    if (this.colorType == 3) {
                                        hairColorSave = "hairBandanaTexture".ToString();
                                    }
                                    else {
                                        if (this.colorType == 4) {
                                            hairColorSave = "hairBandanaTexture".ToString();
                                        }
                                        else {
                                            if (this.colorType == 5) {
                                                hairColorSave = "hairBandanaTexture".ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            if (this.hairColorType == 3) {
                                if (this.colorType == 1) {
                                    hairColorSave = "hairBandanaTexture".ToString();
                                }
                                else {
                                    if (this.colorType == 2) {
                                        hairColorSave = "hairBandanaTexture".ToString();
                                    }
                                    else {
                                        if (this.colorType == 3) {
                                            hairColorSave = "hairBandanaTexture".ToString();
                                        }
                                        else {
                                            if (this.colorType == 4) {
                                                hairColorSave = "hairBandanaTexture".ToString();
                                            }
                                            else {
                                                if (this.colorType == 5) {
                                                    hairColorSave = "hairBandanaTexture".ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // As in updateHair, the cap ignores hairColorType, and only colorType 4 yields
                    // Cap_Red.
                    if (this.hairType == 5) {
                        if (this.colorType == 1) {
                            hairColorSave = "Cap_Blue".ToString();
                        }
                        else {
                            if (this.colorType == 2) {
                                hairColorSave = "Cap_Blue".ToString();
                            }
                            else {
                                if (this.colorType == 3) {
                                    hairColorSave = "Cap_Blue".ToString();
                                }
                                else {
                                    if (this.colorType == 4) {
                                        hairColorSave = "Cap_Red".ToString();
                                    }
                                    else {
                                        if (this.colorType == 5) {
                                            hairColorSave = "Cap_Blue".ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Same list as updateFlag, so the saved name is the sprite name shown on screen.
        String flagSave = default(String);
        if (this.flagIndex == 1) {
            flagSave = "USA".ToString();
        }
        else {
            if (this.flagIndex == 2) {
                flagSave = "Australia".ToString();
            }
            else {
                if (this.flagIndex == 3) {
                    flagSave = "canada".ToString();
                }
                else {
                    if (this.flagIndex == 4) {
                        flagSave = "china".ToString();
                    }
                    else {
                        if (this.flagIndex == 5) {
                            flagSave = "french".ToString();
                        }
                        else {
                            if (this.flagIndex == 6) {
                                flagSave = "german".ToString();
                            }
                            else {
                                if (this.flagIndex == 7) {
                                    flagSave = "italy".ToString();
                                }
                                else {
                                    if (this.flagIndex == 8) {
                                        flagSave = "japan".ToString();
                                    }
                                    else {
                                        if (this.flagIndex == 9) {
                                            flagSave = "southKorea".ToString();
                                        }
                                        else {
                                            if (this.flagIndex == 10) {
                                                flagSave = "spain".ToString();
                                            }
                                            else {
                                                if (this.flagIndex == 11) {
                                                    flagSave = "UK".ToString();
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
        // A combination that matched no branch above leaves its string variable null, and that
        // null is the value passed to SetString.
        PlayerPrefs.SetString("player1skin", skinSave);
        PlayerPrefs.SetInt("player1model", this.modelType);
        PlayerPrefs.SetInt("player1hair", this.hairType);
        PlayerPrefs.SetInt("player1accessory", this.accessoryType);
        PlayerPrefs.SetString("player1hairColor", hairColorSave);
        PlayerPrefs.SetInt("player1RightOrLeft", this.rightHandOrLeft);
        PlayerPrefs.SetInt("player1OneOrTwoHand", this.oneOrTwoHand);
        PlayerPrefs.SetString("player1name", this.playerName);
        PlayerPrefs.SetString("player1flag", flagSave);
        // player1createdYet is written after the appearance keys with a fixed value that does not
        // depend on any choice.
        PlayerPrefs.SetInt("player1createdYet", 22222);
        // Sent last, so the state machine's exitNow handling starts only after every PlayerPrefs
        // key above has been set.
        this.playerCreatorFSM.Fsm.Event("exitNow");
    }
    
    public virtual void Main() {
    }
    
    /// <summary>
    /// Sets the starting choice: skin 1, the t-shirt body, colour 1, hair style 5 with accessory 2,
    /// hair colour 1, right hand, one-handed backhand and the first flag. These private fields are
    /// not serialized, so the inspector cannot override them. They reach the screen only when a
    /// change method refreshes the scene.
    /// </summary>
    public playerCreatorControl_copy() {
        this.skinType = 1;
        this.modelType = 1;
        this.colorType = 1;
        this.hairType = 5;
        this.accessoryType = 2;
        this.hairColorType = 1;
        this.rightHandOrLeft = 1;
        this.oneOrTwoHand = 1;
        this.flagIndex = 1;
    }
    
    /// <summary>
    /// The body shown for modelType 2. updateModel switches it on and off, and its Renderer
    /// receives the skin texture in updateTexture.
    /// </summary>
    public GameObject playerTankObject;
    
    /// <summary>
    /// The body shown for modelType 1, handled the same way as playerTankObject.
    /// </summary>
    public GameObject playerTshirtObject;
    
    /// <summary>
    /// Holds the Animator for the tank body, whose controller actionAnimations and idleAnimations
    /// replace.
    /// </summary>
    public GameObject playerTankParent;
    
    /// <summary>
    /// Holds the Animator for the t-shirt body, which is always given the same controller as the
    /// tank body.
    /// </summary>
    public GameObject playerTshirtParent;
    
    /// <summary>
    /// A value from 1 to 4 that supplies the number in the Skin{n} texture names and the skin label
    /// key.
    /// </summary>
    private int skinType;
    
    /// <summary>
    /// 1 selects the t-shirt body with its head anchor and wrists, and 2 selects the tank body. It
    /// is stored raw as player1model.
    /// </summary>
    private int modelType;
    
    /// <summary>
    /// Values 1..5 stand for Blue, Green, Purple, Red and Yellow in body texture names. In hair and
    /// cap names, only 4 differs from the rest.
    /// </summary>
    private int colorType;
    
    /// <summary>
    /// Values 1..5 select hair1..hair5 and the texture family: Short for 1 and 2, Long for 3,
    /// bandana for 4 and cap for 5.
    /// </summary>
    private int hairType;
    
    /// <summary>
    /// Passed to hairAccessory.updateProp on the active hair object. The increase and decrease
    /// methods keep it within 1..2.
    /// </summary>
    private int accessoryType;
    
    /// <summary>
    /// Values 1..3 stand for Blonde, Brown and Black in the Short and Long texture names.
    /// </summary>
    private int hairColorType;
    
    /// <summary>
    /// Each UILocalize label receives a key of prefix plus index in updateLabels, such as skin2 or
    /// oneOrTwo1.
    /// </summary>
    public UILocalize skinLabel;
    
    public UILocalize modelLabel;
    
    public UILocalize colorLabel;
    
    public UILocalize hairLabel;
    
    public UILocalize accessoryLabel;
    
    public UILocalize hairColorLabel;
    
    public UILocalize rightOrLeftLabel;
    
    public UILocalize oneOrTwoLabel;
    
    /// <summary>
    /// Only one of the five hair objects is active after updateHair. Each one needs a hairAccessory
    /// component with prop1 assigned.
    /// </summary>
    public GameObject hair1;
    
    public GameObject hair2;
    
    public GameObject hair3;
    
    public GameObject hair4;
    
    public GameObject hair5;
    
    /// <summary>
    /// Reparented by updateModel onto the active body's head anchor with a zero local offset, so
    /// whatever hangs under it follows that head.
    /// </summary>
    public GameObject overallHairParent;
    
    /// <summary>
    /// The head anchors that overallHairParent is attached to, one for the tank body and one for
    /// the t-shirt body.
    /// </summary>
    public Transform tankDudeHeadTOP;
    
    public Transform tshirtDudeHeadTOP;
    
    /// <summary>
    /// The controller that idleAnimations puts on both bodies.
    /// </summary>
    public RuntimeAnimatorController idleAnimator;
    
    /// <summary>
    /// The action controllers picked by actionAnimations. RH or LH follows rightHandOrLeft 1 or 2,
    /// and 1H or 2H follows oneOrTwoHand 1 or 2.
    /// </summary>
    public RuntimeAnimatorController actionAnimatorRH1H;
    
    public RuntimeAnimatorController actionAnimatorRH2H;
    
    public RuntimeAnimatorController actionAnimatorLH1H;
    
    public RuntimeAnimatorController actionAnimatorLH2H;
    
    /// <summary>
    /// Moved between the four wrists below by actionAnimations and moveRacquetToActiveModel.
    /// moveRacquetToActiveModel only acts while the racquet's parent is one of those wrists.
    /// </summary>
    public GameObject racquet;
    
    /// <summary>
    /// Right and left wrists for each body. The fixed racquet offsets in actionAnimations are local
    /// to these transforms.
    /// </summary>
    public Transform tankDudeRightWrist;
    
    public Transform tankDudeLeftWrist;
    
    public Transform tshirtDudeRightWrist;
    
    public Transform tshirtDudeLeftWrist;
    
    /// <summary>
    /// 1 means right and 2 means left. It picks the racquet wrist and the RH or LH controller, and
    /// is stored raw as player1RightOrLeft.
    /// </summary>
    private int rightHandOrLeft;
    
    /// <summary>
    /// A value of 1 or 2 that picks the 1H or 2H controller. It is stored raw as
    /// player1OneOrTwoHand.
    /// </summary>
    private int oneOrTwoHand;
    
    /// <summary>
    /// Saved unchanged as player1name; this class neither sets nor checks it.
    /// </summary>
    public String playerName;
    
    /// <summary>
    /// Values 1..11, mapped to a sprite name by updateFlag and to the same saved name in
    /// saveAndExit.
    /// </summary>
    private int flagIndex;
    
    /// <summary>
    /// The sprite whose spriteName updateFlag sets. Each name used there must exist among the
    /// sprites it can show.
    /// </summary>
    public UISprite flagSprite;
    
    /// <summary>
    /// Receives the exitNow event at the end of saveAndExit, after all settings are stored.
    /// </summary>
    public PlayMakerFSM playerCreatorFSM;
}
