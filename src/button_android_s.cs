/*
 * Image button placed and sized from screen fractions in the lower-left area. After a five-frame
 * warm-up, every touch is tested against the mask rectangle; the image grows to 1.1 while touched,
 * and press runs on a touch that has just begun. On the Windows player or editor the mouse can
 * also hover, hold and click it. press opens a fixed web page.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class button_android_s : MonoBehaviour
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
		y = Screen.height * 0.7939969f;
		width = Screen.width * 0.2500001f;
		height = Screen.height * 0.158f;
		mask_width = width;
		mask_height = height;
		mask_x = x;
		mask_y = y;
		// Here the mask equals the drawn size, so neither branch runs. A larger mask would be
		// centred by moving it half the extra size; for example, 20 wider shifts mask_x 10 left.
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
		if (time < 5)
		{
			time++;
		}
		if (time == 5)
		{
			mouse_x = Input.mousePosition.x;
			// Input y counts from the bottom, so subtracting it from Screen.height matches the
			// top-down GUI rectangle.
			mouse_y = Screen.height - Input.mousePosition.y;
			// Touch handling switches on only after a first touch begins. Before that, this block
			// never resets scale.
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
			// Mouse hover and click work only on Windows player or editor; elsewhere only touches
			// set scale.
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
		// The pivot is the button centre, so the image grows evenly around it.
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width / 2, y + height / 2));
		GUI.DrawTexture(new Rect(x, y, width, height), button_image);
	}

	public virtual void press()
	{
		Application.OpenURL("http://games.example/androidstatic/adv_27.html");
	}
}
