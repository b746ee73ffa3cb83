using UnityEngine;

/// <summary>
/// The level's controller: reports the level as loaded, holds the ship's sound prefabs and the level
/// music, and pauses or resumes every other scene object on Escape (Android's back button).
/// </summary>
public class pause_controller_s : MonoBehaviour
{
	public int was_loaded = 0;
	
	public GameObject sound_gg_exp;
	public GameObject sound_collision;
	
	int paused = 0;
	
	public virtual void Start ()
	{
		was_loaded = 1;
	}
	
	public virtual void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			paused = 1 - paused;
			foreach (GameObject obj in FindObjectsOfType (typeof(GameObject))) {
				if (obj != gameObject) obj.SendMessage (paused == 1 ? "pause" : "play", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void music_down ()
	{
		audio.volume = audio.volume / 2;
	}
}
