/*
 * Checks each of the ship's four weapons on its own: how the shot looks, moves, hurts and goes
 * away, and what a hit on it leaves behind. weapon_type and energy are set on the ship directly,
 * and shots are found by their clone names.
 */
using UnityEngine;
using Xunit;

public class bullet_tests
{
	[Fact]
	public void a_simple_bullet_takes_its_look_by_power_accelerates_and_pays_on_a_hit()
	{
		// At power 3 a simple bullet uses mat3 and is scaled to 2.2 in z and 1.04 in y.
		var s = world.ship("weapon_level=1", "power_level=3");
		world.run(5);
		GameObject b = GameObject.Find("simple_bullet(Clone)");
		Assert.Equal("mat3", world.script<simple_bullet_s>(b).my_plane.renderer.material.name);
		Assert.Equal(2.2f, b.transform.localScale.z, 4);
		Assert.Equal(1.04f, b.transform.localScale.y, 4);
		float z0 = b.transform.position.z;
		world.run(1);
		float z1 = b.transform.position.z;
		world.run(1);
		// Three z samples give a second difference of 0.6, so the bullet's speed grows by 0.6 each
		// frame.
		Assert.Equal(0.6f, b.transform.position.z - z1 - (z1 - z0), 3);
		var (before, after) = world.last_z(b);
		// A bullet that hits nothing is gone once it passes z 130.
		Assert.True(before <= 130 && after > 130);

		GameObject next = GameObject.Find("simple_bullet(Clone)");
		// A hit removes the bullet on the next frame and pays 2 money.
		next.SendMessage("enemy_collision");
		world.run(1);
		Assert.True(next == null);
		Assert.Equal(2, s.gg.money);
	}

	[Fact]
	public void a_fire_bullet_grows_by_power_and_leaves_a_fading_burst()
	{
		var s = world.ship("power_level=1");
		s.gg.weapon_type = 1;
		s.gg.energy = 1;
		world.run(5);
		GameObject f = GameObject.Find("fire_bullet(Clone)");
		GameObject ball = world.script<fire_bullet_s>(f).ball1;
		float z = f.transform.position.z;
		// Over 14 frames the fire bullet moves 4.5 a frame, 63 in all, and grows to scale 1.1 at
		// power 1 while its ball turns.
		world.run(14);
		Assert.Equal(1.1f, f.transform.localScale.x, 3);
		Assert.Equal(z + 14 * 4.5f, f.transform.position.z, 3);
		Assert.NotEqual(Quaternion.identity, ball.transform.localRotation);

		f.SendMessage("enemy_collision");
		world.run(1);
		// The hit leaves a small_ball burst. Within ten frames it grows past scale 3 and fades
		// below alpha 0.9, and ten frames later it is gone.
		GameObject burst = GameObject.Find("small_ball(Clone)");
		Assert.True(f == null);
		world.run(10);
		Assert.True(burst.transform.localScale.x > 3);
		Assert.True(world.script<small_ball_s>(burst).plane2.renderer.material.colors["_Color"].a < 0.9f);
		world.run(10);
		Assert.True(burst == null);

		// A fire bullet that hits nothing is gone once it passes z 130.
		var (before, after) = world.last_z(GameObject.Find("fire_bullet(Clone)"));
		Assert.True(before <= 130 && after > 130);
	}

	[Fact]
	public void an_electro_bullet_flies_off_while_its_net_jitters_for_forty_frames()
	{
		var s = world.ship();
		s.gg.weapon_type = 2;
		s.gg.energy = 1;
		world.run(5);
		GameObject e = GameObject.Find("electro_bullet(Clone)");
		// The net is a separate object found by its name. Its plane turns every frame.
		GameObject plane = world.script<electro_net_s>(GameObject.Find("net")).plane;
		Quaternion r = plane.transform.localRotation;
		world.run(1);
		Assert.NotEqual(r, plane.transform.localRotation);
		var (before, after) = world.last_z(e);
		// An electro bullet that hits nothing is gone once it passes z 110.
		Assert.True(before <= 110 && after > 110);

		e = GameObject.Find("electro_bullet(Clone)");
		e.SendMessage("enemy_collision");
		world.run(1);
		Assert.True(e == null);

		s.gg.weapon_type = 0;
		world.run(40);
		s.gg.weapon_type = 2;
		e = world.wait_for("electro_bullet(Clone)");
		// After pause(), the bullet's net stays for 40 frames and is gone on the 41st.
		world.script<electro_bullet_s>(e).pause();
		GameObject net = world.script<electro_bullet_s>(e).net;
		world.run(40);
		Assert.False(net == null);
		world.run(1);
		Assert.True(net == null);
	}

	[Fact]
	public void the_laser_follows_the_ship_with_rings_and_sound_until_the_weapon_changes()
	{
		var s = world.ship();
		s.gg.weapon_type = 3;
		s.gg.energy = 1;
		world.run(4);
		var laser = world.script<laser_bullet_s>(GameObject.Find("laser_bullet(Clone)"));
		// Rings appear 10 frames apart, and the laser sound repeats every 17 frames.
		var rings = world.spawns("laser_ring(Clone)", 25);
		Assert.Equal(rings[0] + 10, rings[1]);
		var sounds = world.spawns("sound_laser(Clone)", 40);
		Assert.Equal(sounds[0] + 17, sounds[1]);
		// The laser sits 25 ahead of the ship and is 18.3 long. Its left plane has no parent, and
		// its right plane is 3 up and 210 further on.
		Assert.Equal(s.gg.transform.position + new Vector3(0, 0, 25), laser.transform.position);
		Assert.Equal(18.3f, laser.transform.localScale.z, 3);
		Assert.Null(laser.left_plane.transform.parent);
		Assert.Equal(laser.transform.position + new Vector3(0, 3, 210), laser.right_plane.transform.position);
		// While the laser fires, the GUI flash is on and the background's blue drops below 0.05.
		Assert.Equal(1, s.gui.flash);
		Assert.True(s.camera.camera.backgroundColor.b < 0.05f);
		GameObject ring = world.named("laser_ring(Clone)")[0];
		Assert.Equal(laser.transform.position.y, ring.transform.position.y);
		Assert.InRange(world.named("laser_ring(Clone)").Length, 4, 5);

		// Switching to weapon 0 removes the laser, its right plane and all its rings within two
		// frames.
		s.gg.weapon_type = 0;
		world.run(2);
		Assert.True(laser == null);
		Assert.Empty(world.named("right_plane"));
		Assert.Empty(world.named("laser_ring(Clone)"));

		s.gg.weapon_type = 3;
		s.gg.energy = 1;
		laser = world.script<laser_bullet_s>(world.wait_for("laser_bullet(Clone)"));
		world.run(1);
		GameObject left = laser.left_plane, right = laser.right_plane;
		// A hit on the laser removes it and both of its planes in one frame.
		laser.gameObject.SendMessage("enemy_collision");
		world.run(1);
		Assert.True(laser == null && left == null && right == null);
	}
}
