/*
 * Logs the object's world-space x position to the console every frame.
 */
using UnityEngine;

public class strokeDistance : MonoBehaviour
{

    public void Start()
    {

    }

    public void Update()
    {
        print(transform.position.x);
    }

}
