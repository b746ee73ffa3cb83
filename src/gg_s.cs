/*
 * Runs the player ship each frame once the pause controller reports the level loaded. Start reads
 * upgrade levels, money, difficulty, sound and sensitivity from PlayerPrefs strings. Update then
 * calls weapon_manager, camera_and_control_manager, hp_manager and turn_animation in that order,
 * so a hit taken during a frame is handled after that frame's shot and movement. The methods share
 * weapon_type, energy, hp, invisibility and the cached back_controller, which receives colour
 * messages. Spawned bullets get this component through my_gg_s and read its levels or add to
 * money.
 */
using UnityEngine;
using UnityScript.Lang;

public class gg_s : MonoBehaviour
{
	public GameObject my_camera;
	/// <summary>
	/// Only changed while to_side is nonzero, dropping 0.01 per frame until it is no longer above
	/// 0.05.
	/// </summary>
	public float scroll = 0.1f;
	[HideInInspector]
	public float screen_x = 1;
	/// <summary>
	/// Target world y of the ship, clamped to -130..130.
	/// </summary>
	float screen_y = 1;
	
	joy_s joy_s;
	
	public float back_scroll = 0;
	/// <summary>
	/// Camera shake strength; death sets it to 3 and it falls 0.1 per frame, so the shake lasts
	/// about 30 frames.
	/// </summary>
	public float quake = 0;
	float camera_start_y;
	
	/// <summary>
	/// A shot fires when rel exceeds need_rel, so need_rel 8 means one shot every 9 frames.
	/// </summary>
	int need_rel = 8;
	int rel = 5;
	
	public GameObject fire_bullet;
	public GameObject electro_bullet;
	public GameObject laser_bullet;
	public GameObject simple_bullet;
	
	
	/// <summary>
	/// 0 is the simple gun, 1 fire, 2 electro and 3 laser; it goes back to 0 on death or when
	/// energy runs out.
	/// </summary>
	public int weapon_type = 0;
	/// <summary>
	/// Whole values 1 to 4 choose how many simple bullets a shot spawns; any other value makes
	/// weapon type 0 fire nothing.
	/// </summary>
	public float weapon_level = 4;
	
	public float power_level = 1;
	public float energy_level = 0;
	public int life_level = 3;
	public float attack_level = 0;
	
	public int money = 0;
	public float energy = 0;
	
	public simple_bullet_s my_simple_bullet_s;
	
	public float hp = 100;
	/// <summary>
	/// Frames spent with hp at or below zero; penalties apply at 1 and respawn happens at 50.
	/// </summary>
	int reborn_time = 0;
	
	public GameObject my_mesh1;
	public GameObject my_mesh2;
	public GameObject @base;
	
	/// <summary>
	/// Frames of blinking left; set to 100 on respawn and 39 when the kamikaze aura ends.
	/// </summary>
	public int invisibility = 0;
	/// <summary>
	/// Cycles 1 to 10: the meshes hide on 1 to 5 and show on 6 to 10, then it wraps to 0.
	/// </summary>
	int invis_rel = 0;
	
	gg_s my_gg_s;
	[HideInInspector]
	public laser_bullet_s my_laser_bullet_s;
	
	public GameObject kamikaze_aura;
	
	float pre_y;
	float pre_z;
	
	/// <summary>
	/// Counts frames after life_level goes below zero; while above zero the ship is parked at z
	/// -300.
	/// </summary>
	public int dead = 0;
	
	/// <summary>
	/// Hp seen at the end of the previous hp_manager call, used to detect drops.
	/// </summary>
	float pre_hp = 100;
	
	GameObject back_controller;
	
	/// <summary>
	/// One array reused as the payload of every change_color message.
	/// </summary>
	float[] parameters_arr = new float[4];
	
	public float enemy_created = 0;
	
	public float enemy_miss = 0;
	
	/// <summary>
	/// Running total of hp lost, added on each frame hp drops.
	/// </summary>
	public float damage = 0;
	
	public float to_side = 0;
	
	int start_in_step = 0;
	
	public float diff;
	
	[HideInInspector]
	public float easy_koeff = 4;
	[HideInInspector]
	public float norm_koeff = 5;
	[HideInInspector]
	public float hard_koeff = 8;
	/// <summary>
	/// 0.8, 1 or 1.3 for diff 1, 2 or 3; stays 0 for any other diff.
	/// </summary>
	[HideInInspector]
	public float boss_koeff;
	
	public float sound_value;
	public GameObject sound_fire;
	public GameObject sound_gg_exp;
	pause_controller_s pause_controller_s;
	GameObject sound_collision;
	
	float sens_value;
	
	public virtual void Start ()
	{
		PlayerPrefs.SetString ("ad", "0");
		
		// Values are stored as strings; life_level and money are truncated to int after parsing.
		weapon_level = UnityBuiltins.parseFloat (PlayerPrefs.GetString ("weapon_level"));
		power_level = UnityBuiltins.parseFloat (PlayerPrefs.GetString ("power_level"));
		life_level = (int)UnityBuiltins.parseFloat (PlayerPrefs.GetString ("life_level"));
		energy_level = UnityBuiltins.parseFloat (PlayerPrefs.GetString ("energy_level"));
		attack_level = UnityBuiltins.parseFloat (PlayerPrefs.GetString ("attack_level"));
		
		// joy_s must sit on the same GameObject; camera_and_control_manager reads its return_x and
		// return_y every frame.
		joy_s = gameObject.GetComponent ("joy_s") as joy_s;
		camera_start_y = my_camera.transform.position.y;
		
		// This same component, handed to spawned bullets so they can reach the ship.
		my_gg_s = gameObject.GetComponent ("gg_s") as gg_s;
		
		money = (int)UnityBuiltins.parseFloat (PlayerPrefs.GetString ("money"));
		
		my_camera.camera.fieldOfView = 30;
		
		diff = UnityBuiltins.parseFloat (PlayerPrefs.GetString ("diff_level"));
		
		if (diff == 1) boss_koeff = 0.8f;
		if (diff == 2) boss_koeff = 1;
		if (diff == 3) boss_koeff = 1.3f;
		
		sound_value = UnityBuiltins.parseFloat (PlayerPrefs.GetString ("sound_value"));
		
		sens_value = UnityBuiltins.parseFloat (PlayerPrefs.GetString ("sens_value")) * 10;
		
		// The scene must contain an object named pause_controller, or this line throws and Start
		// stops here.
		pause_controller_s = (pause_controller_s) GameObject.Find ("pause_controller").GetComponent ("pause_controller_s");
		
		sound_gg_exp = pause_controller_s.sound_gg_exp;
		sound_collision = pause_controller_s.sound_collision;
		//gg center corrections
		Vector3 mesh_pos = my_mesh1.transform.localPosition;
		// Shifts the first mesh half a unit down on z and y in its parent's space, once per Start.
		mesh_pos.z = mesh_pos.z - 0.5f;
		my_mesh1.transform.localPosition = mesh_pos;
		mesh_pos = my_mesh1.transform.localPosition;
		mesh_pos.y = mesh_pos.y - 0.5f;
		my_mesh1.transform.localPosition = mesh_pos;
	}
	
	public virtual void Update()
	{
		// Nothing runs until the pause controller sets was_loaded to 1.
		if (pause_controller_s.was_loaded == 1) {
			if (start_in_step == 0) {
				// On the first loaded frame, back_controller is found before the managers below
				// send it messages.
				Destroy(GameObject.Find("menu_music"));
				back_controller = GameObject.Find("back_controller");
				start_in_step = 1;
			}
		
			weapon_manager();
			camera_and_control_manager();
			hp_manager();
			turn_animation();
		}
	}
	
	public virtual void pause ()
	{
		// Disabling stops Update; all counters and levels keep their values until play re-enables
		// it.
		enabled = false;
	}

	public virtual void play ()
	{
		enabled = true;
	}
	
	public virtual void hp_manager() {
		//invisibility
		if (invisibility == 40 && hp < 100) {
			((GameObject) Instantiate(sound_collision, Vector3.zero, Quaternion.Euler(0,0,0))).SendMessage("set_volume", sound_value);
		}
		//reborn
		if (hp <= 0) {
			// This block runs on every frame the ship is dead, not just the first.
			reborn_time++;
			// One-time death penalties; each upgrade has a 70% chance to drop, and energy_level
			// drops half a step, e.g. 1.5 to 1, never below 1.
			if (reborn_time == 1) {
				quake = 3;
				life_level--;
				if (weapon_level > 1 && Random.value > 0.3f) weapon_level -= 1;
				if (power_level > 1 && Random.value > 0.3f) power_level -= 1;
				if (energy_level > 1 && Random.value > 0.3f) energy_level -= 0.5f;
				GameObject.Find("pause_controller").SendMessage("music_down");
				((GameObject) Instantiate(sound_gg_exp, Vector3.zero, Quaternion.Euler(0,0,0))).SendMessage("set_volume", sound_value * 0.8f);
			}
			my_mesh1.renderer.enabled = false;
			my_mesh2.renderer.enabled = false;
			// Reset every dead frame so joystick input cannot move the parked ship.
			screen_x = -80;
			screen_y = 0;
			need_rel = 8;
			weapon_type = 0;
			energy = 0;
			back_controller.SendMessage("set_color", "norm");
			//laser delete
			if (my_laser_bullet_s != null) {
				Destroy(my_laser_bullet_s.gameObject);
				Destroy(my_laser_bullet_s.left_plane);
				Destroy(my_laser_bullet_s.right_plane);
			}
			//kamikaze aura
			if (kamikaze_aura != null) {
				Destroy(kamikaze_aura);
			}
		}
		//respawn
		if (reborn_time == 50 && life_level >= 0) {
			reborn_time = 0;
			hp = 100;
			invisibility = 100;
			my_mesh1.renderer.enabled = true;
			my_mesh2.renderer.enabled = true;
			energy = 0;
			parameters_arr[0] = 0;
			parameters_arr[1] = 0;
			parameters_arr[2] = 0;
			parameters_arr[3] = 5;
			back_controller.SendMessage("change_color", parameters_arr);
		}
		
		//invisib
		if (invisibility > 0) {
			invisibility--;
			invis_rel++;
			if (invis_rel > 5) {
				my_mesh1.renderer.enabled = true;
				my_mesh2.renderer.enabled = true;
			} else if (to_side == 0) {
				my_mesh1.renderer.enabled = false;
				my_mesh2.renderer.enabled = false;
			}
			if (invis_rel == 10) invis_rel = 0;
			// Makes sure the ship ends visible when the blink runs out on a hidden frame.
			if (invisibility == 0) {
				my_mesh1.renderer.enabled = true;
				my_mesh2.renderer.enabled = true;
			}
			// Keeps a dead ship hidden even while a blink cycle would show it.
			if (hp <= 0) {
				my_mesh1.renderer.enabled = false;
				my_mesh2.renderer.enabled = false;
			}
		}
		
		//all dead
		if (life_level < 0) {
			dead++;
		}
		//turn_red
		if (pre_hp > hp) {
			parameters_arr[0] = 1;
			parameters_arr[1] = -0.5f;
			parameters_arr[2] = -0.5f;
			parameters_arr[3] = 100 - hp;
			back_controller.SendMessage("change_color", parameters_arr);
			damage += -hp + pre_hp;
		}
		// Updated last so a drop applied anywhere between two calls is caught on the next one.
		pre_hp = hp;
	}
	
	public virtual void camera_and_control_manager() {
		// Input moves the targets by the eased joystick values each frame; y moves at 0.7 of the
		// rate.
		screen_x -= joy_s.return_x;
		screen_y += joy_s.return_y * 0.7f;
		
		if (screen_x > 100) screen_x = 100;
		if (screen_x < -120) screen_x = -120;
		if (screen_y > 130) screen_y = 130;
		if (screen_y < -130) screen_y = -130;
		
		Vector3 my_pos;
		// Front mode places the ship straight at its targets; side mode ignores screen_x and eases
		// z toward camera z + 170 by 1/20 of the gap, e.g. a gap of 100 moves it 5.
		if (to_side == 0) {
		
			my_pos = transform.position;
			my_pos.z = my_camera.transform.position.z + screen_x;
			my_pos.y = screen_y;
			transform.position = my_pos;
		
		} else {
			
			my_pos = transform.position;
			my_pos.z = my_pos.z - (my_pos.z - my_camera.transform.position.z - 170) / 20;
			transform.position = my_pos;
			if (scroll > 0.05f) scroll -= 0.01f;			
		}
		
		// This overrides both modes, so a ship with no lives left stays off-screen.
		if (dead > 0) {
			my_pos = transform.position;
			my_pos.y = my_camera.transform.position.y;
			my_pos.z = -300;
			transform.position = my_pos;
		}
		
		Vector3 camera_pos = my_camera.transform.position;
		// The camera eases toward half the ship's target y by 1/12 of the gap, e.g. camera at 0
		// with screen_y 120 moves 5 toward 60.
		camera_pos.y = camera_pos.y - (camera_pos.y - screen_y / 2) / 12;
		// Adds a random offset in the range ±quake/2 on z and y, shrinking as quake decays.
		if (quake > 0) {
			quake -= 0.1f;
			camera_pos.z = camera_pos.z - quake / 2;
			camera_pos.z = camera_pos.z + Random.value * quake; 
			camera_pos.y = camera_pos.y - quake / 2;
			camera_pos.y = camera_pos.y + Random.value * quake;
		}
		my_camera.transform.position = camera_pos;
	}
	
	public virtual void weapon_manager() {

		rel++;
		// The counter keeps running while dead, but shots only fire with hp above zero.
		if (rel > need_rel && hp > 0) {
			rel = 0;
			if (weapon_type == 0) {
				need_rel = 8;
				if (weapon_level == 1) {
					// Each bullet gets the camera and this component; its own Start reads
					// power_level through it, so both must be set before its first frame.
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					my_simple_bullet_s.gg_s = my_gg_s;
				}
				if (weapon_level == 2) {
					// Level 2 fires two parallel bullets 4 units above and below the ship.
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position + new Vector3(0,4,0), Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					my_simple_bullet_s.gg_s = my_gg_s;
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position + new Vector3(0,-4,0), Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					my_simple_bullet_s.gg_s = my_gg_s;
				}
				if (weapon_level == 3) {
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					// Level 3 fans three bullets at +8, 0 and -8 degrees about x; the bullet moves
					// along its local forward, so the rotation sets its path.
					my_simple_bullet_s.transform.rotation = Quaternion.Euler(8,0,0);
					my_simple_bullet_s.gg_s = my_gg_s;
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					my_simple_bullet_s.gg_s = my_gg_s;
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					my_simple_bullet_s.transform.rotation = Quaternion.Euler(-8,0,0);
					my_simple_bullet_s.gg_s = my_gg_s;
				}
				if (weapon_level == 4) {
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					// Level 4 fans five bullets at 16, 8, 0, -8 and -16 degrees.
					my_simple_bullet_s.transform.rotation = Quaternion.Euler(16,0,0);
					my_simple_bullet_s.gg_s = my_gg_s;
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					my_simple_bullet_s.transform.rotation = Quaternion.Euler(8,0,0);
					my_simple_bullet_s.gg_s = my_gg_s;
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					my_simple_bullet_s.gg_s = my_gg_s;
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					my_simple_bullet_s.transform.rotation = Quaternion.Euler(-8,0,0);
					my_simple_bullet_s.gg_s = my_gg_s;
					my_simple_bullet_s = (simple_bullet_s) ((GameObject) Instantiate(simple_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("simple_bullet_s");
					my_simple_bullet_s.my_camera = my_camera;
					my_simple_bullet_s.transform.rotation = Quaternion.Euler(-16,0,0);
					my_simple_bullet_s.gg_s = my_gg_s;
				}
			}
			if (weapon_type == 1) {
				// Fire shots come every 16 frames.
				need_rel = 15;
				fire_bullet_s fire_bullet_s = (fire_bullet_s) ((GameObject) Instantiate(fire_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("fire_bullet_s");
				fire_bullet_s.my_camera = my_camera;
				fire_bullet_s.my_gg_s = my_gg_s;
				((GameObject) Instantiate(sound_fire, Vector3.zero, Quaternion.Euler(0,0,0))).SendMessage("set_volume", sound_value * 0.8f);
			}
			if (weapon_type == 2) {
				// need_rel is not set here, so the rate stays whatever the previous weapon left.
				electro_bullet_s electro_bullet_s = (electro_bullet_s) ((GameObject) Instantiate(electro_bullet, transform.position, Quaternion.Euler(0,0,0))).GetComponent("electro_bullet_s");
				electro_bullet_s.my_camera = my_camera;
			}
			if (weapon_type == 3) {
				// Only one laser exists at a time, found by its clone name; the reference is kept
				// so death or running out of energy can destroy it.
				if (GameObject.Find("laser_bullet(Clone)") == null) { 
				my_laser_bullet_s = (laser_bullet_s) ((GameObject) Instantiate(laser_bullet, transform.position + new Vector3(0,0,10), Quaternion.Euler(0,0,0))).GetComponent("laser_bullet_s");
				my_laser_bullet_s.my_camera = my_camera;
				my_laser_bullet_s.my_gg_s = my_gg_s;
				}
			}
		}
		
		// Energy drains each frame at a rate set by energy_level; at level 1 one unit lasts about
		// 188 frames. Values not listed do not drain.
		if (energy_level == 1 && energy > 0) energy -= 0.00533f;
		if (energy_level == 1.5f && energy > 0) energy -= 0.00633f;
		if (energy_level == 2 && energy > 0) energy -= 0.00683f;
		if (energy_level == 2.5f && energy > 0) energy -= 0.00763f;
		if (energy_level == 3 && energy > 0) energy -= 0.00833f;
		 
		// Only an overshooting drain makes energy negative; the weapon then reverts to the simple
		// gun.
		if (energy < 0) {
			need_rel = 8;
			weapon_type = 0;
			energy = 0;
			back_controller.SendMessage("set_color", "norm");
			//laser delete
			if (my_laser_bullet_s != null) {
				Destroy(my_laser_bullet_s.gameObject);
				Destroy(my_laser_bullet_s.left_plane);
				Destroy(my_laser_bullet_s.right_plane);
			}
			//kamikaze aura
			if (kamikaze_aura != null) {
				// Ending the aura gives 39 frames of blinking.
				invisibility = 39;
				Destroy(kamikaze_aura);
			}
		}
	}
	
	public virtual void turn_animation()
	{
		// Spins the first mesh 30 degrees per frame about z.
		my_mesh1.transform.Rotate(0,0,30);
		// Positive when the ship moved down since last frame.
		float my_speed_y = pre_y - transform.position.y;
		
		bool level_out = false;
		// Moving up or down more than 1 unit per frame eases the base toward +45 or -45 degrees by
		// 5% per frame; otherwise it eases back level.
		if (my_speed_y < -1) @base.transform.rotation = Quaternion.Slerp(@base.transform.rotation, Quaternion.Euler(0, 0, 45), 0.05f);
		else level_out = true;
		
		if (my_speed_y > 1) {
			level_out = false;
			@base.transform.rotation = Quaternion.Slerp(@base.transform.rotation, Quaternion.Euler(0, 0, -45), 0.05f);
		}
		else if (my_speed_y >= -1) level_out = true;
		
		if (level_out == true) @base.transform.rotation = Quaternion.Slerp(@base.transform.rotation, Quaternion.Euler(0,0,0), 0.05f);
		
		float my_speed_z = pre_z - transform.position.z;
		
		bool level_out2 = false;
		// Same scheme for z: moving forward more than 1 unit tips toward 60 degrees, backward
		// toward -10, else level.
		if (my_speed_z < -1) transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(60,0, 0), 0.05f);
		else level_out2 = true;
		
		if (my_speed_z > 1) {
			level_out2 = false;
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(-10, 0, 0), 0.05f);
		}
		else if (my_speed_z >= -1) level_out2 = true;
		
		if (level_out2 == true) transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,0,0), 0.05f);
		
		pre_y = transform.position.y;
		pre_z = transform.position.z;
	}
	
	public virtual float damage_calc() {
		// A local variable; the damage field is not touched.
		float damage = 0;
		// Spread weapons split damage: power 3 at level 4 gives (3 + 2) * 0.6 = 3. Weapon levels
		// other than 1 to 4 return 0.
		if (weapon_level == 1) damage = 3 + power_level / 1.5f;
		if (weapon_level == 2) damage = (3 + power_level / 1.5f) * 0.8f;
		if (weapon_level == 3) damage = (3 + power_level / 1.5f) * 0.7f;
		if (weapon_level == 4) damage = (3 + power_level / 1.5f) * 0.6f;
		return damage;
	}
}
