// The host: builds a scene, saves the menu's preferences, feeds input as a device would, runs frames
// through the stand-in engine and prints what the scripts computed.
// dotnet run --project example -- SCENE [FRAMES] [key=value ...]   (logo also takes a data folder)
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
string scene = args.Length > 0 ? args[0] : "battle";
int frames = args.Skip(1).Where(a => a.All(char.IsDigit)).Select(int.Parse).DefaultIfEmpty(scene == "battle" ? 1000 : scene == "logo" ? 600 : 16).First();
string[] prefs = args.Skip(1).Where(a => a.Contains('=')).ToArray();
string data_path = args.Skip(1).FirstOrDefault(a => !a.Contains('=') && !a.All(char.IsDigit));

scenes.save_prefs(prefs);
if (scene == "battle") battle();
else if (scene == "logo") logo();
else if (scene == "buttons") buttons();
else Console.WriteLine("scenes: battle, logo, buttons");

void battle()
{
	UnityEngine.Random.InitState(1);
	scenes.battle_scene s = scenes.battle();
	for (int f = 1; f <= frames; f++) {
		// A one-finger drag right and down, then two presses of Escape.
		Input.touches = f < 10 || f > 41 ? new Touch[0] : new[] { new Touch {
			position = new Vector2(400 + (f - 10) * 3, 240 - (f - 10) * 2),
			phase = f == 10 ? TouchPhase.Began : f == 41 ? TouchPhase.Ended : TouchPhase.Moved } };
		if (f == 400 || f == 450) Input.keys_down.Add(KeyCode.Escape);
		Engine.Frame();
		if (f % 50 != 0) continue;
		Vector3 ship = s.gg.transform.position;
		int shots = new[] { typeof(simple_bullet_s), typeof(fire_bullet_s), typeof(electro_bullet_s), typeof(laser_bullet_s) }.Sum(t => UnityEngine.Object.FindObjectsOfType(t).Length);
		string bars = string.Join(" ", Engine.draws.Select(d => d.texture.name + "=" + d.rect.width.ToString("F0")));
		Console.WriteLine($"frame {f}: ship z={ship.z:F1} y={ship.y:F1} hp={s.gg.hp} lives={s.gg.life_level} weapon={s.gg.weapon_type} energy={s.gg.energy:F2} money={s.gg.money} " +
			$"boss={(s.boss == null ? "gone" : s.boss.hp.ToString("F3"))} shots={shots} enemy_bullets={UnityEngine.Object.FindObjectsOfType(typeof(enemy_bullet_s)).Length} " +
			$"back={s.camera.camera.backgroundColor} hud=[{bars}]");
	}
}

void logo()
{
	scenes.logo(data_path ?? scenes.make_logo_folder("fgd1024black.jpg", "gt1024.jpg"));
	for (int f = 1; f <= frames && Application.loadedLevelName != "base_menu"; f++) {
		Engine.Frame();
		if (Application.loadedLevelName == "base_menu") Console.WriteLine($"frame {f}: base_menu loaded");
		else if (f % 25 == 0) Console.WriteLine($"frame {f}: logo {Engine.draws[0].texture?.name ?? "none"}, black overlay alpha {Engine.draws[1].color.a:F3}");
	}
}

void buttons()
{
	scenes.buttons();
	for (int f = 1; f <= frames; f++) {
		// A tap inside the Android button, one outside both, then the mouse over the iOS button and a click.
		Vector2 tap = f == 6 ? new Vector2(100, 60) : new Vector2(600, 240);
		Input.touches = f == 6 || f == 9 ? new[] { new Touch { position = tap, phase = TouchPhase.Began } } : new Touch[0];
		if (f == 11) Application.platform = RuntimePlatform.WindowsPlayer;
		if (f >= 11) Input.mousePosition = new Vector3(100, 140, 0);
		Input.mouse_buttons[0] = f == 14;
		Engine.Frame();
		if (f >= 5) Console.WriteLine($"frame {f}: android scale {Engine.draws[0].scale.x:F2}, ios scale {Engine.draws[1].scale.x:F2}, opened {Application.opened_urls.Count}");
	}
}
