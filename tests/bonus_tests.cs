/*
 * Drives the bonus pickups and the battle's two timed helpers, the rocket and the support plane,
 * one frame at a time. Each test builds its scene, removes or disables the parts it does not test,
 * then checks clone names, positions, hit points and the frame's GUI draws.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class bonus_tests
{
	[Fact]
	public void a_weapon_bonus_homes_in_and_arms_the_ship()
	{
		var s = world.ship("sound_value=0.4");
		world.run(1);
		// The bonus is cloned from the boss's bonus prefab at y 60, z 150 and is given index 2
		// before its first frame runs.
		var b = world.script<bonus_base_s>((GameObject)Object.Instantiate(s.boss.bonus, new Vector3(0, 60, 150), Quaternion.identity));
		b.index = 2;
		world.run(1);
		// In one frame y falls by 59/30 and z by 149/30, so y goes from 60 to about 58.033 and z
		// from 150 to about 145.033.
		Assert.Equal(60 - 59 / 30f, b.transform.position.y, 3);
		Assert.Equal(150 - 149 / 30f, b.transform.position.z, 3);
		Vector3 at = b.transform.position;
		// While the ship has 0 hp the bonus does not move. Its hp is then set back to 100 so the
		// pickup can finish.
		s.gg.hp = 0;
		world.run(1);
		Assert.Equal(at, b.transform.position);
		s.gg.hp = 100;
		while (b != null) world.run(1);
		// Picking up index 2 sets weapon_type 2 with full energy. The pickup sound takes its 0.4
		// volume from the sound_value pref.
		Assert.Equal(2, s.gg.weapon_type);
		Assert.Equal(1f, s.gg.energy);
		Assert.Equal(0.4f, world.named("sound_bonus(Clone)")[0].audio.volume);
		// With weapon 2 armed, the ship fires electro bullets within 20 frames.
		Assert.NotEmpty(world.spawns("electro_bullet(Clone)", 20));
	}

	[Fact]
	public void the_rocket_bonus_clears_enemies_and_hurts_bosses()
	{
		var s = world.battle();
		// With the plane helper removed, the rocket is the only helper that comes.
		world.without(s, s.plane);
		world.run(1);
		// The ship is disabled after its first frame so its shots cannot change either boss's hp.
		s.gg.enabled = false;
		// The second boss clone is renamed boss4(Clone) and read through mini_boss3_s. Together
		// with a bare enemy-tagged object, it gives the blast one of each kind of target.
		var boss4 = (GameObject)Object.Instantiate(s.boss.gameObject, new Vector3(0, 0, 300), Quaternion.identity);
		boss4.name = "boss4(Clone)";
		new GameObject("enemy") { tag = "enemy" };

		GameObject rocket = world.wait_for("rocket(Clone)");
		world.run(2);
		Assert.NotEqual(Quaternion.identity, world.script<rocket_rotate_s>(rocket).mesh.transform.localRotation);
		Assert.NotEmpty(world.named("sound_rocket(Clone)"));
		GameObject exp = world.wait_for("bonus_rocket_exp(Clone)");
		Assert.True(rocket == null);
		world.run(49);
		var bosses = new[] { s.boss, world.script<mini_boss3_s>(boss4) };
		// Hp is sampled 49 frames after the explosion appears, one frame before the blast's damage
		// lands.
		float[] hp = bosses.Select(b => b.hp).ToArray();
		Assert.True(s.gg.quake >= 4);
		// Draws are cleared every frame before OnGUI, so this sees only this frame's white
		// overlay, drawn above half opacity.
		Assert.Contains(Engine.draws, d => d.texture.name == "white" && d.color.a > 0.5f);
		// One more frame takes 0.15 from the boss and 0.07 from boss4, and clears every
		// enemy-tagged object.
		world.run(1);
		Assert.Equal(0.15f, hp[0] - bosses[0].hp, 4);
		Assert.Equal(0.07f, hp[1] - bosses[1].hp, 4);
		Assert.Empty(GameObject.FindGameObjectsWithTag("enemy"));
		world.run(20);
		Assert.True(exp == null);
	}

	[Fact]
	public void the_support_plane_sweeps_bullets_that_earn_money_then_leaves()
	{
		var s = world.battle();
		// With the boss and the rocket removed and the ship disabled, every simple bullet seen
		// comes from the support plane.
		world.without(s, s.boss, s.rocket);
		world.run(1);
		s.gg.enabled = false;
		GameObject plane = world.wait_for("support_plane(Clone)");
		GameObject blade = world.script<rotate_blade_s>(plane).blade;
		var angles = new List<float>();
		var seen = new HashSet<GameObject>();
		for (int i = 0; i < 160; i++) {
			world.run(1);
			// seen.Add lets each bullet through only on the frame it first appears. Its pitch is
			// taken as the angle, in degrees, from +z toward -y.
			foreach (GameObject b in world.named("simple_bullet(Clone)").Where(seen.Add)) {
				Vector3 f = b.transform.rotation * Vector3.forward;
				angles.Add((float)(System.Math.Atan2(-f.y, f.z) * 180 / System.Math.PI));
				Assert.Equal(2, b.transform.localScale.x);
			}
		}
		Assert.NotEqual(Quaternion.identity, blade.transform.localRotation);
		// Rounded, the sweep starts at 30 degrees, peaks at 78 and ends at -18.
		Assert.Equal(new[] { 30f, 78f, -18f }, new[] { angles[0], angles.Max(), angles.Last() }.Select(a => (float)System.Math.Round(a)));
		// A hit on one plane bullet pays the ship 2 money.
		world.named("simple_bullet(Clone)")[0].SendMessage("enemy_collision");
		Assert.Equal(2, s.gg.money);
		GameObject controller = GameObject.Find("support_plane_controller(Clone)");
		// Within 200 frames the plane and its controller are both gone.
		world.run(200);
		Assert.True(plane == null && controller == null);
	}
}
