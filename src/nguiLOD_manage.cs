/*
 * On each enable, graphicsPref 0 or 1 shows the low-detail object and hides the sprite, 2 does the
 * reverse, and other values leave both alone. disableMe forces the sprite view.
 */
using System;
using UnityEngine;

[Serializable]
public class nguiLOD_manage : MonoBehaviour
{
	public UISprite NGUI_sprite;

	public GameObject lowLOD_go;

	public bool disableMe;

	public nguiLOD_manage()
	{
	}

	public virtual void OnEnable()
	{
		if (!disableMe)
		{
			if (PlayerPrefs.GetInt("graphicsPref") == 0 || PlayerPrefs.GetInt("graphicsPref") == 1)
			{
				lowLOD_go.SetActive(true);
				NGUI_sprite.enabled = false;
			}
			else if (PlayerPrefs.GetInt("graphicsPref") == 2)
			{
				NGUI_sprite.enabled = true;
				lowLOD_go.SetActive(false);
			}
		}
		else
		{
			NGUI_sprite.enabled = true;
			lowLOD_go.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
