/*
 * Splash screen that loads up to two optional logo images from a "logo" folder beside the game
 * data folder. It fades them in and out under a black overlay timed by FixedUpdate ticks, then
 * loads "base_menu". A missing first logo starts the counter at 270, and if both are missing the
 * menu loads at once.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class logo_s : MonoBehaviour
{
	public Texture2D black;

	private int rel = 0;

	public Texture2D logo1;

	public Texture2D logo2;

	private float alpha = 0;

	private int i = 0;

	private string path = null;

	private int has_logo1 = 0;

	private int has_logo2 = 0;

	public virtual IEnumerator Start()
	{
		alpha = 1;
		// Walks back from the end until it finds a "/", leaving path as everything before the last
		// slash.
		for (int offset = 0; offset < Application.dataPath.Length; offset++)
		{
			path = Application.dataPath.Substring(0, Application.dataPath.Length - offset - 1);
			if (Application.dataPath.Substring(Application.dataPath.Length - offset - 1, 1) == "/")
			{
				break;
			}
		}
		if (File.Exists(path + "/logo" + "/" + "fgd1024black.jpg"))
		{
			has_logo1 = 1;
			WWW www1 = new WWW("file://" + path + "/logo" + "/" + "fgd1024black.jpg");
			// The file loads in the background; its texture is read once the load is done.
			yield return www1;
			logo1 = www1.texture;
		}
		if (File.Exists(path + "/logo" + "/" + "gt1024.jpg"))
		{
			has_logo2 = 1;
			WWW www2 = new WWW("file://" + path + "/logo" + "/" + "gt1024.jpg");
			yield return www2;
			logo2 = www2.texture;
		}
		if (has_logo1 == 0)
		{
			rel = 270;
		}
		if (has_logo1 == 0 && has_logo2 == 0)
		{
			Application.LoadLevel("base_menu");
		}
	}

	public virtual void FixedUpdate()
	{
		rel++;
		if (rel < 50)
		{
			alpha -= 0.025f;
		}
		if (rel > 200 && rel < 250)
		{
			alpha += 0.05f;
			if (has_logo2 == 0 && !(alpha <= 1))
			{
				Application.LoadLevel("base_menu");
			}
		}
		// Ticks 221 to 249 also run the fade-in above, so alpha nets +0.025 per tick there.
		if (rel > 220 && rel < 270)
		{
			alpha -= 0.025f;
		}
		if (rel > 270 && rel < 350)
		{
			alpha -= 0.05f;
		}
		if (rel > 350)
		{
			alpha += 0.05f;
			if (!(alpha <= 1))
			{
				Application.LoadLevel("base_menu");
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, 1);
		// The first logo shows until tick 250, the second from then on.
		if (rel < 250)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), logo1);
		}
		else
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), logo2);
		}
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black);
	}
}
