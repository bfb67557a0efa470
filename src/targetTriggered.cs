/*
 * Plays the attached audio and hides the renderer on trigger entry.
 */
using UnityEngine;

public class targetTriggered : MonoBehaviour
{

    public bool triggered;

    public void OnTriggerEnter()
    {
        // Runs once; the flag blocks repeats.
        if(!triggered){
            GetComponent<AudioSource>().Play();
            GetComponent<Renderer> ().enabled = false;
            triggered = true;
        }
    }

}
