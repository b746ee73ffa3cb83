/*
 * Checks the screens around play: the logo sequence that leads to the menu, the promo buttons
 * under touch and mouse, sound objects, the Escape pause, the HUD bars and the background colour.
 * After each frame the tests read Engine.draws, Engine.log and Application.opened_urls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class screen_tests
{
	/// <summary>
	/// Each row gives the logo files put in the folder and the latest frame by which the menu must
	/// load. With no files, the menu loads at once.
	/// </summary>
	[Theory]
	[InlineData("fgd1024black.jpg gt1024.jpg", 450)]
	[InlineData("gt1024.jpg", 200)]
	[InlineData("", 1)]
	public void the_logos_fade_in_and_out_then_the_menu_loads(string files, int last_frame)
	{
		Engine.Reset();
		scenes.logo(scenes.make_logo_folder(files.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
		var shown = new List<string>();
		int frame = 0;
		while (Application.loadedLevelName != "base_menu" && frame < 1000) {
			world.run(1);
			frame++;
			// Draw 0 is the logo and draw 1 a black overlay. A logo counts as shown once the
			// overlay is fully clear over it, so the list records the order of display.
			string logo = Engine.draws[0].texture?.name;
			if (Engine.draws[1].texture.name == "black" && Engine.draws[1].color.a <= 0 && !shown.Contains(logo)) shown.Add(logo);
		}
		Assert.Equal(files, string.Join(" ", shown));
		// The run must also take at least half the row's frame bound.
		Assert.InRange(frame, last_frame / 2, last_frame);
	}

	[Fact]
	public void a_tap_inside_a_promo_button_opens_its_page_once()
	{
		Engine.Reset();
		scenes.buttons();
		// Holds one touch for a single frame and then clears it, so each call is one tap.
		void touch(float x, float y, TouchPhase phase)
		{
			Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
			world.run(1);
			Input.touches = new Touch[0];
		}
		world.run(3);
		// A tap three frames after the scene is built opens nothing. After one more frame, a press
		// at (100, 60) grows that button to 1.1. Across all the taps, exactly one page is opened.
		touch(100, 60, TouchPhase.Began);
		Assert.Empty(Application.opened_urls);
		world.run(1);
		touch(100, 60, TouchPhase.Began);
		touch(100, 60, TouchPhase.Stationary);
		Assert.Equal(1.1f, Engine.draws[0].scale.x);
		touch(600, 240, TouchPhase.Began);
		Assert.Equal(new[] { "http://games.example/androidstatic/adv_27.html" }, Application.opened_urls);
	}

	[Fact]
	public void on_windows_hovering_grows_a_button_and_a_click_opens_it()
	{
		Engine.Reset();
		scenes.buttons();
		Application.platform = RuntimePlatform.WindowsPlayer;
		// On Windows, hovering at (100, 140) grows the second button to 1.05. Holding the left
		// button grows it to 1.1. GetMouseButtonDown is true only on the frame the press begins,
		// since Frame copies the buttons into last_mouse_buttons, so the page opens once.
		Input.mousePosition = new Vector3(100, 140, 0);
		world.run(5);
		Assert.Equal(new[] { 1f, 1.05f }, Engine.draws.Select(d => d.scale.x));
		Input.mouse_buttons[0] = true;
		world.run(2);
		Assert.Equal(1.1f, Engine.draws[1].scale.x);
		Assert.Equal(new[] { "http://games.example/iosstatic/adv_13.html" }, Application.opened_urls);
	}

	[Fact]
	public void a_sound_object_takes_its_volume_and_goes_after_its_time()
	{
		var s = world.ship();
		var sound = (GameObject)UnityEngine.Object.Instantiate(s.pause.sound_collision, Vector3.zero, Quaternion.identity);
		// set_volume sets the audio volume. The sound lasts 40 frames and is gone on the 41st.
		sound.SendMessage("set_volume", 0.3f);
		Assert.Equal(0.3f, sound.audio.volume);
		world.run(40);
		Assert.False(sound == null);
		world.run(1);
		Assert.True(sound == null);
	}

	[Fact]
	public void escape_pauses_every_object_and_a_second_press_resumes()
	{
		var s = world.battle();
		world.run(2);
		Vector3 boss = s.boss.transform.position;
		// Frame clears keys_down at the end of each frame, so each Add is a single press.
		Input.keys_down.Add(KeyCode.Escape);
		world.run(10);
		// While paused, the ship, boss and rocket scripts are disabled, so Frame skips their
		// Update and the boss stays where it was.
		Assert.False(s.gg.enabled || s.boss.enabled || s.rocket.enabled);
		Assert.True(s.pause.enabled);
		Assert.Equal(boss, s.boss.transform.position);
		Input.keys_down.Add(KeyCode.Escape);
		world.run(1);
		Assert.True(s.gg.enabled && s.boss.enabled && s.rocket.enabled);
		Assert.NotEqual(boss, s.boss.transform.position);
		Assert.DoesNotContain(Engine.log, line => line.Contains("SendMessage"));
	}

	[Fact]
	public void the_hud_draws_its_bars_and_the_background_takes_its_colours()
	{
		var s = world.ship();
		world.run(1);
		Color norm = s.camera.camera.backgroundColor;
		// With the bar and flash on, OnGUI draws boss_line at width 200 for half hp and flash_line
		// at 400 times the energy.
		s.gui.show_boss_hp = 1;
		s.gui.boss_hp = 0.5f;
		s.gui.flash = 1;
		s.gg.weapon_type = 2;
		s.gg.energy = 0.5f;
		world.run(1);
		Assert.Equal(new[] { "boss_line 200", "flash_line " + 400 * s.gg.energy },
			Engine.draws.Select(d => d.texture.name + " " + d.rect.width));
		// Back on weapon 0, the flash goes off and only one draw is left.
		s.gg.weapon_type = 0;
		world.run(1);
		Assert.Equal(0, s.gui.flash);
		Assert.Single(Engine.draws);

		s.back.set_color("black");
		world.run(60);
		Assert.Equal(0, s.camera.camera.backgroundColor.b, 2);
		s.back.set_color("norm");
		// With the {1, 0, 0, 50} change, red is 0.5 above normal at once, 0.45 above a frame
		// later, and back to normal after 60 more frames.
		s.back.change_color(new[] { 1f, 0, 0, 50 });
		Assert.Equal(norm.r + 0.5f, s.camera.camera.backgroundColor.r, 4);
		world.run(1);
		Assert.Equal(norm.r + 0.45f, s.camera.camera.backgroundColor.r, 4);
		world.run(60);
		Assert.Equal(norm.r, s.camera.camera.backgroundColor.r, 2);
	}
}
