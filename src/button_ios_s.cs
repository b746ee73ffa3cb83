/*
 * Lower-left image button, a little higher than the Android one, with y at about 63% of the screen
 * height. After five warm-up frames it tests every touch against the mask, enlarging to 1.1 while
 * touched and calling press on a touch that has just begun. On Windows player or editor the mouse
 * also works. press opens a fixed web page.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class button_ios_s : MonoBehaviour
{
	public Texture2D button_image;

	[HideInInspector]
	public float touch_x = 0;

	[HideInInspector]
	public float touch_y = 0;

	[HideInInspector]
	public float width = 0;

	[HideInInspector]
	public float height = 0;

	[HideInInspector]
	public float mask_width = 0;

	[HideInInspector]
	public float mask_height = 0;

	[HideInInspector]
	public float x = 0;

	[HideInInspector]
	public float y = 0;

	[HideInInspector]
	public float mask_x = 0;

	[HideInInspector]
	public float mask_y = 0;

	private float scale = 1;

	private float test_x = 0;

	private float test_y = 0;

	private float test_width = 0;

	private float test_height = 0;

	private int time = 0;

	private int i = 0;

	private float mouse_x = 0;

	private float mouse_y = 0;

	private int activate = 0;

	public virtual void Start()
	{
		x = Screen.width * 0.03f;
		y = Screen.height * 0.6339989f;
		width = Screen.width * 0.2500001f;
		height = Screen.height * 0.156f;
		mask_width = width;
		mask_height = height;
		mask_x = x;
		mask_y = y;
		if (mask_width != width)
		{
			mask_x -= (mask_width - width) / 2;
		}
		if (mask_height != height)
		{
			mask_y -= (mask_height - height) / 2;
		}
	}

	public virtual void Update()
	{
		// time stops at 5, so input is ignored for the first five frames and checked every frame
		// afterwards.
		if (time < 5)
		{
			time++;
		}
		if (time == 5)
		{
			mouse_x = Input.mousePosition.x;
			mouse_y = Screen.height - Input.mousePosition.y;
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				activate = 1;
			}
			if (activate == 1)
			{
				scale = 1;
				i = 0;
				while (i < Input.touchCount)
				{
					touch_x = Input.GetTouch(i).position.x;
					touch_y = Screen.height - Input.GetTouch(i).position.y;
					// The bounds are strict, so a touch exactly on the mask edge does not count.
					if (touch_x > mask_x && touch_x < mask_x + mask_width && touch_y > mask_y && touch_y < mask_y + mask_height)
					{
						scale = 1.1f;
						print("pressed");
						if (Input.GetTouch(i).phase == TouchPhase.Began)
						{
							press();
						}
					}
					i++;
				}
			}
			// Mouse hover sets 1.05, a held button sets 1.1, and leaving the rectangle resets the
			// scale to 1.
			if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
			{
				if (Screen.height - Input.mousePosition.y > y && Screen.height - Input.mousePosition.y < y + height && Input.mousePosition.x > x && Input.mousePosition.x < x + width)
				{
					scale = 1.05f;
					if (Input.GetMouseButton(0))
					{
						scale = 1.1f;
					}
					if (Input.GetMouseButtonDown(0))
					{
						press();
					}
				}
				else
				{
					scale = 1;
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		// Scaling pivots on the button centre so the image grows evenly.
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width / 2, y + height / 2));
		GUI.DrawTexture(new Rect(x, y, width, height), button_image);
	}

	public virtual void press()
	{
		Application.OpenURL("http://games.example/iosstatic/adv_13.html");
	}
}
