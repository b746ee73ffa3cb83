/*
 * Turns mouse or touch input into the eased steering values return_x and return_y, which the ship
 * script reads each frame. The Windows player aims by the mouse's offset from the object's
 * viewport position. Other platforms use single-finger drag deltas, clamped and then eased by
 * smooth. Both paths then scale the result by slide_value.
 */
using UnityEngine;
using UnityScript.Lang;

public class joy_s : MonoBehaviour
{
	[HideInInspector]
	public float touch_x = 0, touch_y = 0;
	[HideInInspector]
	public float current_x, current_y;
	[HideInInspector]
	public float return_x, return_y;
	float now_x, now_y;
		
	public float smooth = 0.3f, slide_value = 0.8f;
	
	GameObject my_camera;
	
	public virtual void Start() {
		// Needs an object named camera in the scene.
		my_camera = GameObject.Find("camera");
		// A higher sensitivity raises slide_value and smooth. smooth has to stay above zero, or
		// the easing divides by zero or flips sign.
		slide_value = UnityBuiltins.parseFloat(PlayerPrefs.GetString("sens_value")) * 1.5f;
		smooth = smooth + slide_value * 2;
	}
	
	float finger = 0;
	public virtual void Update() {

		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			// Overwritten each frame on this platform, replacing the values derived from
			// sensitivity.
			smooth = 4;
			slide_value = 0.8f;
			
			Vector3 centerPoint = my_camera.camera.WorldToViewportPoint(transform.position);
			float x = Input.mousePosition.x / Screen.width;
			float y = Input.mousePosition.y / Screen.height;
		
			// A mouse 0.1 of the screen right of the ship gives -2, then -1.6 after scaling by
			// 0.8.
			return_x = -(x - centerPoint.x) * 20;
			return_y = (y - centerPoint.y) * 20;
		
		} else {
			// Cleared each frame, so frames without drag ease the output back toward zero.
			current_x = 0; current_y = 0;

			foreach(Touch touch in Input.touches) {
				touch_x = touch.position.x; touch_y = Screen.height - touch.position.y;
			
				if (touch_x < Screen.width) {
					// Steering reads only when exactly one finger is down.
					if (Input.touchCount == 1) {
						if (touch.phase == TouchPhase.Began) {
							now_x = touch_x; now_y = touch_y;
						}
						if (touch.phase == TouchPhase.Moved) {
							if (touch_x != now_x) {
								// Delta since the last move, e.g. anchor 300 and finger 290 gives
								// 10, then the anchor moves to 290.
								current_x = now_x - touch_x; 
								now_x = touch_x;
							}
							if (touch_y != now_y) {
								current_y = now_y - touch_y; 
								now_y = touch_y;
							}
						}
					}
				}
			}
			
			float max_slide = 20;
			
			if (current_x < -max_slide) current_x = -max_slide; if (current_x > max_slide) current_x = max_slide;
			if (current_y < -max_slide) current_y = -max_slide; if (current_y > max_slide) current_y = max_slide;
			
			// Moves 1/smooth of the way toward the clamped drag each frame.
			if (return_x != current_x) return_x += (current_x - return_x) / smooth;
			if (return_y != current_y) return_y += (current_y - return_y) / smooth;
		}
		
		// On touch the scaled value feeds the next frame's easing, so with slide_value below 1 the
		// output keeps shrinking without new drag.
		return_x *= slide_value;
		return_y *= slide_value;
	}

	public virtual void pause ()
	{
		enabled = false;
	}

	public virtual void play ()
	{
		enabled = true;
	}
}
