using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scenes afresh for a test and runs frames through the stand-in engine's loop.
/// </summary>
static class world
{
	public static scenes.battle_scene battle(params string[] prefs)
	{
		Engine.Reset();
		UnityEngine.Random.InitState(3);
		scenes.save_prefs(prefs);
		return scenes.battle();
	}

	// The battle with the given parts taken out of the scene.
	public static scenes.battle_scene without(scenes.battle_scene s, params Component[] parts)
	{
		foreach (Component part in parts) Engine.MakePrefab(part.gameObject);
		return s;
	}

	// The ship alone, without the boss and the pickups.
	public static scenes.battle_scene ship(params string[] prefs)
	{
		scenes.battle_scene s = battle(prefs);
		return without(s, s.boss, s.rocket, s.plane);
	}

	// One frame; a script that threw fails the test (the engine only logs it).
	static void one_frame()
	{
		Engine.Frame();
		Assert.DoesNotContain(Engine.log, line => line.Contains("Exception"));
	}

	public static void run(int frames)
	{
		for (int i = 0; i < frames; i++) one_frame();
	}

	public static GameObject[] named(string name)
	{
		return Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(go => go.name == name).ToArray();
	}

	public static T script<T>(GameObject go) where T : Component
	{
		return (T)go.GetComponent(typeof(T).Name);
	}

	// Runs the frames; gives the frame (counted from 1) at which each new object of that name appeared.
	public static List<int> spawns(string name, int frames)
	{
		var seen = new HashSet<GameObject>(named(name));
		var at = new List<int>();
		for (int frame = 1; frame <= frames; frame++) {
			one_frame();
			foreach (GameObject go in named(name)) {
				if (seen.Add(go)) at.Add(frame);
			}
		}
		return at;
	}

	// Runs frames until an object of that name is in the scene.
	public static GameObject wait_for(string name)
	{
		for (int i = 0; i < 2000 && named(name).Length == 0; i++) one_frame();
		return named(name).First();
	}

	// Runs frames until the object is gone; gives its z in its last frame and in the frame it went.
	public static (float, float) last_z(GameObject go)
	{
		float before = 0, after = go.transform.position.z;
		while (go != null) {
			before = after;
			one_frame();
			after = go.transform.position.z;
		}
		return (before, after);
	}
}
