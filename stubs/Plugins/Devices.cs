// Stand-ins for small outside plugins that the scripts read: the expansion-file downloader
// (DownloadObbExample: mainPathFound), the on-screen joystick (VCAnalogJoystickPlaymakerUpdater: axis,
// as the touch input leaves it), the blob shadow (FS_ShadowSimple) and the breakable props
// (BreakableObject, unluckBreakableScreen: broken, set when the prop is hit).
using UnityEngine;

public class DownloadObbExample : MonoBehaviour
{
	public bool mainPathFound;
}

public class VCAnalogJoystickPlaymakerUpdater : MonoBehaviour
{
	public Vector2 axis;
}

public class FS_ShadowSimple : MonoBehaviour
{
}

public class BreakableObject : MonoBehaviour
{
	public bool broken;
	public void OnCollisionEnter(Collision collision) { broken = true; }
}

public class unluckBreakableScreen : MonoBehaviour
{
	public bool broken;
	public void OnCollisionEnter(Collision collision) { broken = true; }
}
