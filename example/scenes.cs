using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the game's scenes would hold, built as plain objects: the scripts of src/ with their fields
/// set, names and tags as the scripts look them up, prefabs kept out of the scene, blank placeholder
/// art. The example and the tests both build their scenes here.
/// </summary>
public static class scenes
{
	public class battle_scene
	{
		public GameObject camera;
		public gg_s gg;
		public mini_boss3_s boss;
		public pause_controller_s pause;
		public gameplay_gui_s gui;
		public back_controller_s back;
		public bonus_rocket_s rocket;
		public bonus_plane_s plane;
	}

	// The preferences the menu saves before a level, then the given key=value pairs over them.
	public static void save_prefs(IEnumerable<string> pairs)
	{
		// Defaults are written first and the given pairs after them, so a pair with the same key
		// wins: "money=500" writes money=0, then 500. Every value is stored as a string.
		string defaults = "weapon_level=2 power_level=1 life_level=3 energy_level=1 attack_level=1 money=0 diff_level=2 sound_value=0.8 sens_value=0.05";
		foreach (string pair in defaults.Split(' ').Concat(pairs)) {
			// The host passes only arguments that contain '=', so parts has two entries; splitting
			// at the first '=' lets a value itself contain '='.
			string[] parts = pair.Split('=', 2);
			PlayerPrefs.SetString(parts[0], parts[1]);
		}
	}

	static GameObject obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	// A mesh is a plain object with a renderer and a blank material.
	static GameObject mesh(string name, GameObject parent)
	{
		GameObject go = obj(name, parent);
		go.AddComponent<Renderer>().sharedMaterial = new Material(name);
		return go;
	}

	static GameObject sound(string name)
	{
		GameObject go = obj(name);
		go.AddComponent<AudioSource>();
		go.AddComponent<sound_s>().destroy_time = 40;
		return Engine.MakePrefab(go);
	}

	public static battle_scene battle()
	{
		battle_scene s = new battle_scene();
		// Seen from the side: the camera looks along -x, so z runs across the screen and y up it.
		s.camera = obj("camera");
		s.camera.AddComponent<Camera>();
		// The objects placed here have x=0, so they lie 500 in front of the camera. With
		// Euler(0,-90,0) the camera's local right is world +z, so the boss at (0,0,150) maps to
		// view-space (150,0,500), right of centre.
		s.camera.transform.position = new Vector3(500, 0, 0);
		s.camera.transform.rotation = Quaternion.Euler(0, -90, 0);

		GameObject controller = obj("pause_controller");
		controller.AddComponent<AudioSource>();
		// pause_controller_s.music_down halves the volume of the AudioSource on its own object, so
		// the source has to sit on the controller.
		s.pause = controller.AddComponent<pause_controller_s>();
		s.pause.sound_gg_exp = sound("sound_gg_exp");
		s.pause.sound_collision = sound("sound_collision");
		s.gui = obj("gui_drawer").AddComponent<gameplay_gui_s>();
		s.gui.boss_line = new Texture2D("boss_line");
		s.gui.flash_line = new Texture2D("flash_line");
		// back_controller_s finds the camera by the name "camera" in Start and takes its
		// background colour as the normal one.
		s.back = obj("back_controller").AddComponent<back_controller_s>();
		GameObject music = obj("menu_music");
		music.AddComponent<AudioSource>();
		music.AddComponent<music_controller_s>();

		// gameplay_gui_s and bonus_base_s look the ship up by the name "gg" and then call
		// GetComponent("gg_s").
		GameObject ship = obj("gg");
		s.gg = ship.AddComponent<gg_s>();
		ship.AddComponent<joy_s>();
		s.gg.my_camera = s.camera;
		s.gg.@base = obj("base", ship);
		s.gg.my_mesh1 = mesh("mesh1", s.gg.@base);
		s.gg.my_mesh2 = mesh("mesh2", s.gg.@base);
		s.gg.sound_fire = sound("sound_fire");
		s.gg.simple_bullet = simple_bullet();
		s.gg.fire_bullet = fire_bullet();
		s.gg.electro_bullet = electro_bullet();
		s.gg.laser_bullet = laser_bullet();

		// mini_boss copies s.gg and s.camera into the boss script, so it must run after both are
		// set.
		s.boss = mini_boss(s);

		GameObject rocket = obj("bonus_rocket");
		mesh("mesh", rocket);
		s.rocket = rocket.AddComponent<bonus_rocket_s>();
		s.rocket.sound_bonus = sound("sound_bonus");
		s.rocket.bonus_rocket_controller = rocket_controller();
		// This is set after the mesh child is attached. A child's world position is worked out
		// from its parent's, so the mesh moves with the rocket.
		rocket.transform.position = new Vector3(0, 50, 60);

		GameObject plane = obj("bonus_plane");
		mesh("mesh", plane);
		s.plane = plane.AddComponent<bonus_plane_s>();
		s.plane.sound_bonus = sound("sound_bonus");
		s.plane.support_plane_controller = support_plane_controller(s.gg.simple_bullet);
		plane.transform.position = new Vector3(0, -100, 180);
		return s;
	}

	static GameObject simple_bullet()
	{
		GameObject go = obj("simple_bullet", null, "simple_bullet");
		simple_bullet_s b = go.AddComponent<simple_bullet_s>();
		b.my_plane = mesh("plane", go);
		b.mat1 = new Material("mat1");
		b.mat2 = new Material("mat2");
		b.mat3 = new Material("mat3");
		b.mat4 = new Material("mat4");
		return Engine.MakePrefab(go);
	}

	static GameObject fire_bullet()
	{
		GameObject go = obj("fire_bullet", null, "fire");
		fire_bullet_s f = go.AddComponent<fire_bullet_s>();
		f.my_plane = mesh("plane", go);
		f.ball1 = mesh("ball1", go);
		f.ball2 = mesh("ball2", go);
		f.ball3 = mesh("ball3", go);
		// The small ball is its own root rather than a child of go. When a fire bullet is cloned,
		// Instantiate redirects only fields that point inside the cloned tree, so small_ball keeps
		// pointing at this single prefab.
		GameObject ball = obj("small_ball");
		small_ball_s b = ball.AddComponent<small_ball_s>();
		b.plane1 = mesh("plane1", ball);
		b.plane2 = mesh("plane2", ball);
		b.plane3 = mesh("plane3", ball);
		f.small_ball = Engine.MakePrefab(ball);
		return Engine.MakePrefab(go);
	}

	static GameObject electro_bullet()
	{
		GameObject go = obj("electro_bullet");
		electro_bullet_s e = go.AddComponent<electro_bullet_s>();
		e.my_plane = mesh("plane", go);
		// The net is a child, unlike the small ball, so in a clone of the electro bullet the net
		// field points at the clone's own net.
		e.net = obj("net", go);
		e.net.AddComponent<electro_net_s>().plane = mesh("plane", e.net);
		return Engine.MakePrefab(go);
	}

	static GameObject laser_bullet()
	{
		GameObject go = obj("laser_bullet");
		laser_bullet_s l = go.AddComponent<laser_bullet_s>();
		l.my_plane = mesh("plane1", go);
		l.my_plane2 = mesh("plane2", go);
		l.plane_up = mesh("plane_up", go);
		l.plane_down = mesh("plane_down", go);
		l.left_plane = mesh("left_plane", go);
		l.right_plane = mesh("right_plane", go);
		l.sound_laser = sound("sound_laser");
		GameObject ring = obj("laser_ring");
		ring.AddComponent<laser_ring_s>();
		mesh("mesh", ring);
		l.ring = Engine.MakePrefab(ring);
		return Engine.MakePrefab(go);
	}

	static mini_boss3_s mini_boss(battle_scene s)
	{
		GameObject go = obj("mini_boss3", null, "boss");
		go.AddComponent<AudioSource>();
		mini_boss3_s m = go.AddComponent<mini_boss3_s>();
		mesh("hull", go);
		mesh("wing", go);
		m.cannon = obj("cannon", go);
		m.white_mat = new Material("white");
		m.my_gg_s = s.gg;
		m.my_camera = s.camera;
		GameObject bullet = obj("enemy_bullet", null, "enemy");
		bullet.AddComponent<enemy_bullet_s>();
		mesh("plane", bullet);
		m.bullet = Engine.MakePrefab(bullet);
		GameObject bonus = obj("bonus");
		mesh("mesh", bonus);
		bonus_base_s b = bonus.AddComponent<bonus_base_s>();
		// On pickup, bonus_base_s sets the ship's weapon_type to this index and its energy to 1.
		b.index = 3;
		b.sound_bonus = sound("sound_bonus");
		m.bonus = Engine.MakePrefab(bonus);
		m.end = Engine.MakePrefab(obj("end"));
		m.sound_shot = sound("sound_shot");
		go.transform.position = new Vector3(0, 0, 150);
		return m;
	}

	static GameObject rocket_controller()
	{
		GameObject go = obj("bonus_rocket_controller");
		bonus_rocket_controller_s c = go.AddComponent<bonus_rocket_controller_s>();
		GameObject rocket = obj("rocket");
		rocket_rotate_s r = rocket.AddComponent<rocket_rotate_s>();
		r.mesh = mesh("mesh", rocket);
		r.sound_rocket = sound("sound_rocket");
		c.rocket = Engine.MakePrefab(rocket);
		GameObject exp = obj("bonus_rocket_exp");
		bonus_rocket_exp_s x = exp.AddComponent<bonus_rocket_exp_s>();
		x.white = new Texture2D("white");
		x.mesh = mesh("mesh", exp);
		x.mesh2 = mesh("mesh2", exp);
		x.plane1 = mesh("plane1", exp);
		x.plane2 = mesh("plane2", exp);
		x.sound_exp = sound("sound_exp");
		c.bonus_rocket_exp = Engine.MakePrefab(exp);
		return Engine.MakePrefab(go);
	}

	static GameObject support_plane_controller(GameObject bullet)
	{
		GameObject go = obj("support_plane_controller");
		go.AddComponent<AudioSource>();
		support_plane_controller_s c = go.AddComponent<support_plane_controller_s>();
		c.bullet = bullet;
		GameObject plane = obj("support_plane");
		mesh("body", plane);
		plane.AddComponent<rotate_blade_s>().blade = mesh("blade", plane);
		c.plane_mesh = Engine.MakePrefab(plane);
		return Engine.MakePrefab(go);
	}

	// The splash logo, with dataPath set as the player sets it; logo_s looks for logo/ beside it.
	public static logo_s logo(string data_path)
	{
		Application.dataPath = data_path;
		logo_s l = obj("logo").AddComponent<logo_s>();
		l.black = new Texture2D("black");
		return l;
	}

	// A data folder in the temp folder with blank placeholder logos beside it.
	public static string make_logo_folder(params string[] logos)
	{
		// CreateTempSubdirectory makes a new folder with a unique name that starts with the given
		// prefix, so repeated runs don't share files.
		string root = Directory.CreateTempSubdirectory("logo_example").FullName;
		Directory.CreateDirectory(Path.Combine(root, "logo"));
		foreach (string name in logos) File.WriteAllBytes(Path.Combine(root, "logo", name), new byte[0]);
		// The game_Data folder itself is never created; only its parent matters, since logo/ sits
		// beside it. Backslashes that Path.Combine produces on Windows become '/'.
		return Path.Combine(root, "game_Data").Replace('\\', '/');
	}

	public static void buttons()
	{
		obj("button_android").AddComponent<button_android_s>().button_image = new Texture2D("button_android");
		obj("button_ios").AddComponent<button_ios_s>().button_image = new Texture2D("button_ios");
	}
}
