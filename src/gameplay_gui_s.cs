using UnityEngine;

/// <summary>
/// The battle HUD: the boss's life bar while show_boss_hp is 1, and the flash meter (the ship's
/// weapon energy) while flash is 1. Both bars span half the screen width when full.
/// </summary>
public class gameplay_gui_s : MonoBehaviour
{
	public int show_boss_hp = 0;
	public float boss_hp = 1;
	public int flash = 0;
	
	public Texture2D boss_line;
	public Texture2D flash_line;
	
	gg_s gg_s;
	
	public virtual void Start ()
	{
		gg_s = GameObject.Find ("gg").GetComponent ("gg_s") as gg_s;
	}
	
	public virtual void Update ()
	{
		// The flash meter stays on until the ship is back to simple shots.
		if (gg_s.weapon_type == 0) flash = 0;
	}
	
	public virtual void OnGUI ()
	{
		if (show_boss_hp == 1) {
			GUI.DrawTexture (new Rect (Screen.width * 0.25f, Screen.height * 0.03f, Screen.width * 0.5f * boss_hp, Screen.height * 0.03f), boss_line);
		}
		if (flash == 1) {
			GUI.DrawTexture (new Rect (Screen.width * 0.25f, Screen.height * 0.08f, Screen.width * 0.5f * gg_s.energy, Screen.height * 0.03f), flash_line);
		}
	}
}
