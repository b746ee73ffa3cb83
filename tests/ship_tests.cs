/*
 * Checks the player's ship: how Start reads the saved levels and difficulty, steering by touch and
 * mouse within the field, each weapon's firing rate and spread, damage and energy by level, the
 * fall back from an empty weapon, and losing a life or the last one. Prefs are passed to
 * world.ship as key=value strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ship_tests
{
	[Fact]
	public void level_start_reads_the_prefs_and_waits_for_the_level_to_load()
	{
		var s = world.ship("weapon_level=3", "power_level=2", "life_level=4", "energy_level=1.5", "attack_level=2", "money=7", "sound_value=0.5");
		// While the pause script is disabled, the level does not begin: the menu music stays and
		// the ship stays at the origin until pause is enabled and two frames run.
		s.pause.enabled = false;
		world.run(3);
		gg_s g = s.gg;
		// Each pref lands in its own field, read as a float, so energy_level keeps 1.5.
		Assert.Equal(new[] { 3, 2, 4, 1.5f, 2, 7, 0.5f }, new[] { g.weapon_level, g.power_level, g.life_level, g.energy_level, g.attack_level, g.money, g.sound_value });
		Assert.Equal(30, s.camera.camera.fieldOfView);
		Assert.Same(s.pause.sound_gg_exp, g.sound_gg_exp);
		Assert.Equal(new Vector3(0, -0.5f, -0.5f), g.my_mesh1.transform.localPosition);
		Assert.Equal(Vector3.zero, g.transform.position);
		Assert.NotNull(GameObject.Find("menu_music"));

		s.pause.enabled = true;
		world.run(2);
		Assert.Equal(1, g.transform.position.z);
		Assert.Null(GameObject.Find("menu_music"));
	}

	[Theory]
	[InlineData("1", 0.8f)]
	[InlineData("2", 1f)]
	[InlineData("3", 1.3f)]
	[InlineData("4", 0f)]
	public void difficulty_sets_the_boss_factor(string diff, float koeff)
	{
		// Difficulties 1 to 3 give boss factors 0.8, 1 and 1.3, and difficulty 4 gives 0.
		var s = world.ship("diff_level=" + diff);
		world.run(1);
		Assert.Equal(koeff, s.gg.boss_koeff);
	}

	[Theory]
	[InlineData("sens_value=0.05")]
	[InlineData("sens_value=0.5")]
	public void a_touch_drag_steers_the_ship_and_the_camera_follows_and_shakes(string sensitivity)
	{
		var s = world.ship(sensitivity);
		world.run(2);
		// A drag from the screen centre, 10 pixels a frame up and to the right, tilts the ship. At
		// either sensitivity, after release the ship drifts past 10 in z and y, return_x settles
		// at 0, and the camera sits at half the ship's y.
		for (int i = 0; i <= 10; i++) {
			Input.touches = new[] { new Touch { position = new Vector2(400 + 10 * i, 240 + 10 * i), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } };
			world.run(1);
		}
		Assert.True(s.gg.transform.rotation.x > 0.01f);
		Input.touches = new Touch[0];
		world.run(150);
		Vector3 ship = s.gg.transform.position;
		Assert.True(ship.z > 10 && ship.y > 10);
		Assert.Equal(0, world.script<joy_s>(s.gg.gameObject).return_x, 3);
		Assert.Equal(ship.y / 2, s.camera.transform.position.y, 1);

		// quake falls by 0.1 a frame, from 3 to 2.9, and moves the camera off z 0.
		s.gg.quake = 3;
		world.run(1);
		Assert.Equal(2.9f, s.gg.quake, 4);
		Assert.NotEqual(0, s.camera.transform.position.z);
	}

	[Fact]
	public void the_ship_is_held_inside_the_field()
	{
		var s = world.ship();
		// With joy_s disabled, its return values are set far beyond the limits. The ship is held
		// at y within ±130 and z between -120 and 100.
		var joy = world.script<joy_s>(s.gg.gameObject);
		joy.enabled = false;
		joy.return_x = -1000;
		joy.return_y = 1000;
		world.run(1);
		Assert.Equal(new Vector3(0, 130, 100), s.gg.transform.position);
		joy.return_x = 1000;
		joy.return_y = -1000;
		world.run(1);
		Assert.Equal(new Vector3(0, -130, -120), s.gg.transform.position);
	}

	[Fact]
	public void on_windows_the_mouse_steers_toward_the_pointer()
	{
		var s = world.ship();
		Application.platform = RuntimePlatform.WindowsPlayer;
		// With the pointer in the top-right corner of the screen, the ship moves up and forward
		// past 40 in ten frames.
		Input.mousePosition = new Vector3(Screen.width, Screen.height, 0);
		world.run(10);
		Assert.True(s.gg.transform.position.z > 40 && s.gg.transform.position.y > 40);
	}

	[Theory]
	[InlineData("1", 1)]
	[InlineData("2", 2)]
	[InlineData("3", 3)]
	[InlineData("4", 5)]
	public void simple_shots_come_every_ninth_frame_by_weapon_level(string level, int count)
	{
		// Levels 1 to 3 fire that many shots per volley and level 4 fires five. Volleys come 9
		// frames apart.
		world.ship("weapon_level=" + level);
		List<int> at = world.spawns("simple_bullet(Clone)", 20);
		Assert.Equal(count, at.Count(f => f == at[0]));
		Assert.Equal(at[0] + 9, at[count]);
	}

	[Fact]
	public void a_level_four_volley_fans_out()
	{
		// The five level-4 shots fan out 8 degrees apart, from -16 to 16.
		world.ship("weapon_level=4");
		world.run(4);
		var angles = world.named("simple_bullet(Clone)").Select(b => b.transform.rotation * Vector3.forward)
			.Select(f => (int)Math.Round(Math.Atan2(-f.y, f.z) * 180 / Math.PI)).OrderBy(a => a);
		Assert.Equal(new[] { -16, -8, 0, 8, 16 }, angles);
	}

	[Fact]
	public void fire_electro_and_laser_weapons_fire_by_type()
	{
		var s = world.ship();
		s.gg.weapon_type = 1;
		s.gg.energy = 1;
		// Fire shots come 16 frames apart. The laser stays a single object while it fires.
		List<int> at = world.spawns("fire_bullet(Clone)", 40);
		Assert.Equal(at[0] + 16, at[1]);
		Assert.NotEmpty(world.named("sound_fire(Clone)"));
		s.gg.weapon_type = 2;
		Assert.NotEmpty(world.spawns("electro_bullet(Clone)", 20));
		s.gg.weapon_type = 3;
		world.run(30);
		Assert.Single(world.named("laser_bullet(Clone)"));
	}

	[Theory]
	[InlineData("1", 5f)]
	[InlineData("2", 4f)]
	[InlineData("3", 3.5f)]
	[InlineData("4", 3f)]
	public void damage_per_shot_falls_as_the_shots_multiply(string level, float damage)
	{
		// At power 3, damage per shot is 5, 4, 3.5 and 3 for weapon levels 1 to 4.
		var s = world.ship("weapon_level=" + level, "power_level=3");
		world.run(1);
		Assert.Equal(damage, s.gg.damage_calc(), 4);
	}

	[Theory]
	[InlineData("1", 0.00533f)]
	[InlineData("1.5", 0.00633f)]
	[InlineData("2", 0.00683f)]
	[InlineData("2.5", 0.00763f)]
	[InlineData("3", 0.00833f)]
	public void energy_drains_by_energy_level(string level, float drain)
	{
		// Each frame takes 0.00533 energy at level 1, rising to 0.00833 at level 3.
		var s = world.ship("energy_level=" + level);
		world.run(1);
		s.gg.energy = 0.5f;
		world.run(1);
		Assert.Equal(0.5f - drain, s.gg.energy, 5);
	}

	[Fact]
	public void an_empty_weapon_falls_back_to_simple_shots()
	{
		var s = world.ship();
		world.run(1);
		Color norm = s.camera.camera.backgroundColor;
		s.gg.weapon_type = 3;
		s.gg.energy = 0.1f;
		// An object named kamikaze_aura is given to the ship so its removal can be checked when
		// the weapon empties.
		s.gg.kamikaze_aura = new GameObject("kamikaze_aura");
		world.run(10);
		Assert.Single(world.named("laser_bullet(Clone)"));
		Assert.True(s.camera.camera.backgroundColor.b < norm.b / 2);
		while (s.gg.weapon_type != 0) world.run(1);
		// When energy runs out, the weapon drops to 0 and the ship gets 38 invisibility frames.
		// Sixty frames later the laser, its left plane and the aura are gone, the background's
		// blue is back to normal, and simple shots resume.
		Assert.Equal(38, s.gg.invisibility);
		world.run(60);
		Assert.Empty(world.named("laser_bullet(Clone)").Concat(world.named("left_plane")).Concat(world.named("kamikaze_aura")));
		Assert.Equal(norm.b, s.camera.camera.backgroundColor.b, 2);
		Assert.NotEmpty(world.named("simple_bullet(Clone)"));
	}

	[Fact]
	public void a_lost_life_respawns_after_fifty_frames_blinking()
	{
		var s = world.ship("weapon_level=1", "power_level=1", "energy_level=1");
		world.run(1);
		Color norm = s.camera.camera.backgroundColor;
		// At hp 50 the background's red rises more than 0.4 above normal.
		s.gg.hp = 50;
		world.run(1);
		Assert.True(s.camera.camera.backgroundColor.r > norm.r + 0.4f);

		// A lost life costs one life_level and resets weapon, power and energy levels to 1. It
		// also shakes the camera, sets the pause audio to 0.5, plays the explosion sound and hides
		// the mesh.
		s.gg.hp = 0;
		world.run(1);
		Assert.Equal(2, s.gg.life_level);
		Assert.Equal(new[] { 1f, 1f, 1f }, new[] { s.gg.weapon_level, s.gg.power_level, s.gg.energy_level });
		Assert.True(s.gg.quake > 2.8f);
		Assert.Equal(0.5f, s.pause.audio.volume);
		Assert.Single(world.named("sound_gg_exp(Clone)"));
		Assert.False(s.gg.my_mesh1.renderer.enabled);
		// Hp stays 0 for 49 frames and is restored to 100 on the 50th. The mesh then blinks, and
		// it is shown steadily once invisibility reaches 0.
		world.run(48);
		Assert.Equal(0, s.gg.hp);
		world.run(1);
		Assert.Equal(100, s.gg.hp);
		var shown = new HashSet<bool>();
		for (int i = 0; i < 10; i++) {
			world.run(1);
			shown.Add(s.gg.my_mesh1.renderer.enabled);
		}
		Assert.Equal(2, shown.Count);
		world.run(100);
		Assert.Equal(0, s.gg.invisibility);
		Assert.True(s.gg.my_mesh1.renderer.enabled);
	}

	[Fact]
	public void with_no_lives_left_the_ship_leaves_the_field()
	{
		// At life_level 0, a loss leaves -1 lives, sets dead to 3 and moves the ship to z -300,
		// where its hp stays 0.
		var s = world.ship("life_level=0");
		world.run(1);
		s.gg.hp = 0;
		world.run(3);
		Assert.Equal(-1, s.gg.life_level);
		Assert.Equal(3, s.gg.dead);
		Assert.Equal(-300, s.gg.transform.position.z);
		world.run(60);
		Assert.Equal(0, s.gg.hp);
	}
}
