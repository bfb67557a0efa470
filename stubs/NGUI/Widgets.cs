// Stand-in for NGUI 2.x, the user-interface plugin: the widgets the scripts set (labels, sprites,
// buttons, checkboxes, popup lists, sliders, localisation). Values are kept; nothing is drawn.
// UILocalize puts its key's text on its label when it starts and on Localize(): the key itself, since
// there are no language tables.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}

public class UIPopupList : MonoBehaviour
{
	public string selection = "";
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
	// Redraws the slider from sliderValue; nothing is drawn here.
	public void ForceUpdate() { }
}

public class UILocalize : MonoBehaviour
{
	public string key = "";
	void Start() { Localize(); }
	public void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && key != "") label.text = key;
	}
}

public class UICamera : MonoBehaviour
{
}
