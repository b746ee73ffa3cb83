/*
 * Checks the boss: its HUD bar, its looping movement, its bullet rings, contact and bullet damage
 * with the white hit flash, bonus drops, death, and the smooth-move helper. Most tests use
 * boss_and_still_ship, so only the boss acts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class boss_tests
{
	/// <summary>
	/// The first frame runs before the ship is disabled because Engine.Frame starts only enabled
	/// scripts. This way the ship's Start has already read its prefs.
	/// </summary>
	static scenes.battle_scene boss_and_still_ship(params string[] prefs)
	{
		var s = world.battle(prefs);
		world.without(s, s.rocket, s.plane);
		world.run(1);
		s.gg.enabled = false;
		return s;
	}

	[Fact]
	public void the_boss_shows_its_bar_and_loops_its_four_legs()
	{
		var s = boss_and_still_ship("sound_value=0.6");
		Assert.Equal(1, s.gui.show_boss_hp);
		Assert.Equal(1, s.gg.enemy_created);
		Assert.Equal(0.6f, s.boss.audio.volume);
		var z = new List<float>();
		var y = new List<float>();
		// Over 1500 frames the boss must reach about 200 from the centre in both directions on
		// both axes. It ends level with the camera's y and between z 100 and 149.
		for (int i = 0; i < 1500; i++) {
			world.run(1);
			z.Add(s.boss.transform.position.z);
			y.Add(s.boss.transform.position.y);
		}
		Assert.All(new[] { -z.Min(), z.Max(), -y.Min(), y.Max() }, far => Assert.InRange(far, 198, 201));
		Assert.Equal(s.camera.transform.position.y, y.Last());
		Assert.InRange(z.Last(), 100, 149);
	}

	[Fact]
	public void the_boss_fires_rings_of_fifteen_every_seventy_frames()
	{
		boss_and_still_ship();
		// spawns gives the frame at which each enemy bullet appears. The first 15 share a frame,
		// and the 16th comes 70 frames later.
		List<int> at = world.spawns("enemy_bullet(Clone)", 150);
		Assert.Equal(15, at.Count(f => f == at[0]));
		Assert.Equal(at[0] + 70, at[15]);
		Assert.NotEmpty(world.named("sound_shot(Clone)"));
	}

	[Fact]
	public void an_enemy_bullet_hits_once_and_not_a_blinking_ship()
	{
		var s = world.ship();
		world.run(1);
		var shots = new List<GameObject>();
		for (int i = 0; i < 2; i++) {
			// Two bullets are cloned at the same point, 3 above and 4 behind the ship. Their
			// camera and ship references are set by hand.
			var b = world.script<enemy_bullet_s>((GameObject)Object.Instantiate(s.boss.bullet, s.gg.transform.position + new Vector3(0, 3, -4), Quaternion.identity));
			b.my_camera = s.camera;
			b.my_gg_s = s.gg;
			shots.Add(b.gameObject);
		}
		world.run(1);
		// Only the first hit counts: hp falls from 100 to 90 and 40 frames of invisibility begin.
		// The second bullet then flies on and is gone only after passing z 200.
		Assert.Equal(90, s.gg.hp);
		Assert.Equal(40, s.gg.invisibility);
		Assert.True(shots[0] == null);
		world.run(1);
		Assert.Single(world.named("sound_collision(Clone)"));
		var (before, after) = world.last_z(shots[1]);
		Assert.True(before <= 200 && after > 200);
		Assert.Equal(90, s.gg.hp);
	}

	[Fact]
	public void touching_the_boss_hurts_and_pushes_the_ship()
	{
		var s = world.battle();
		world.without(s, s.rocket, s.plane);
		world.run(1);
		// Putting the boss 10 up and 30 ahead overlaps the ship. Two frames later hp is 80,
		// invisibility is 38 or 39, and the ship has been pushed to about z -19.
		s.boss.transform.position = s.gg.transform.position + new Vector3(0, 10, 30);
		world.run(2);
		Assert.Equal(80, s.gg.hp);
		Assert.InRange(s.gg.invisibility, 38, 39);
		Assert.Equal(-19, s.gg.transform.position.z, 1);
	}

	[Fact]
	public void hits_take_boss_hp_and_flash_it_white()
	{
		// Power 3 and weapon level 4 set the damage expected below. drop scales the hp loss by
		// 1500, so 18 means 0.012 hp.
		var s = boss_and_still_ship("power_level=3", "weapon_level=4");
		s.boss.transform.position = new Vector3(0, 0, 60);
		float drop(int frames)
		{
			float hp = s.boss.hp;
			world.run(frames);
			return (hp - s.boss.hp) * 1500;
		}
		// Clones a shot at the boss and hands it the ship and the camera through whichever of
		// fire_bullet_s or simple_bullet_s it carries.
		GameObject shoot(GameObject prefab)
		{
			var shot = (GameObject)Object.Instantiate(prefab, s.boss.transform.position, Quaternion.identity);
			var fire = world.script<fire_bullet_s>(shot);
			var simple = world.script<simple_bullet_s>(shot);
			if (fire != null) fire.my_gg_s = s.gg;
			if (fire != null) fire.my_camera = s.camera;
			if (simple != null) simple.gg_s = s.gg;
			if (simple != null) simple.my_camera = s.camera;
			return shot;
		}
		var hull = (Renderer)s.boss.gameObject.GetComponentsInChildren(typeof(Renderer))[0];

		shoot(s.gg.fire_bullet);
		Assert.Equal(18, drop(1), 2);
		// The hull's material is white on the hit frame and the next one, and is back to hull on
		// the third.
		Assert.Equal("white", hull.material.name);
		world.run(1);
		Assert.Equal("white", hull.material.name);
		world.run(1);
		Assert.Equal("hull", hull.material.name);

		shoot(s.gg.simple_bullet);
		Assert.Equal(3, drop(2), 2);
		// A simple bullet stretched to 2 in x takes 10 instead of 3.
		shoot(s.gg.simple_bullet).transform.localScale = new Vector3(2, 1, 1);
		Assert.Equal(10, drop(2), 2);
		// Weapon 3 takes 9 over four frames. Weapon 4, with the boss moved to z 50, must take a
		// positive amount over 20 frames that is a whole multiple of 10.
		s.gg.weapon_type = 3;
		Assert.Equal(9, drop(4), 2);
		s.gg.weapon_type = 4;
		s.boss.transform.position = new Vector3(0, 0, 50);
		float electro = drop(20);
		Assert.True(electro > 0);
		Assert.Equal(System.Math.Round(electro / 10) * 10, electro, 2);

		s.gg.weapon_type = 0;
		float left = s.boss.hp;
		// hp_down takes exactly its argument, and a frame later the GUI's bar value matches the
		// boss's hp.
		s.boss.gameObject.SendMessage("hp_down", 0.1f);
		Assert.Equal(left - 0.1f, s.boss.hp, 5);
		world.run(1);
		Assert.Equal(s.boss.hp, s.gui.boss_hp);
	}

	[Fact]
	public void the_boss_drops_weapon_bonuses_and_dies_at_zero()
	{
		var s = boss_and_still_ship();
		// The boss's 801st frame, its first being the helper's.
		Assert.Equal(new[] { 800 }, world.spawns("bonus(Clone)", 801));
		// Exactly one bonus appears, on frame 800 of the window, and its index is 1 or 2.
		Assert.InRange(world.script<bonus_base_s>(GameObject.Find("bonus(Clone)")).index, 1, 2);
		// At hp 0 the boss is gone within a frame, its bar is hidden and not drawn, and an end
		// clone appears.
		s.boss.hp = 0;
		world.run(1);
		Assert.True(s.boss == null);
		Assert.Equal(0, s.gui.show_boss_hp);
		Assert.NotNull(GameObject.Find("end(Clone)"));
		Assert.DoesNotContain(Engine.draws, d => d.texture == s.gui.boss_line);
	}

	[Fact]
	public void smooth_move_brings_the_boss_to_its_target()
	{
		var s = world.battle();
		s.boss.transform.position = new Vector3(0, 0, 100);
		// The loop runs smooth_move_process until it returns true, capped at 1000 steps. The boss
		// must arrive near (0, 40, 20) in 10 to 999 steps. A move to the origin with 0 as its
		// second argument reports done on the first call.
		s.boss.smooth_move_target(new Vector3(0, 40, 20), 0.5f);
		int steps = 0;
		while (!s.boss.smooth_move_process() && steps < 1000) steps++;
		Assert.InRange(steps, 10, 999);
		Assert.Equal(20, s.boss.transform.position.z, 0);
		Assert.Equal(40, s.boss.transform.position.y, 0);
		s.boss.smooth_move_target(Vector3.zero, 0);
		Assert.True(s.boss.smooth_move_process());
	}
}
