/*
 * Plays a rocket sound at the stored volume when created. It then spins the mesh 5 degrees about y
 * each frame until paused.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class rocket_rotate_s : MonoBehaviour
{
	public GameObject mesh;

	public GameObject sound_rocket;

	public virtual void Start()
	{
		((GameObject)Instantiate(sound_rocket, transform.position, Quaternion.Euler(0, 0, 0))).SendMessage("set_volume", UnityBuiltins.parseFloat(PlayerPrefs.GetString("sound_value")));
	}

	public virtual void Update()
	{
		mesh.transform.Rotate(0, 5, 0);
	}

	public virtual void pause()
	{
		enabled = false;
	}

	public virtual void play()
	{
		enabled = true;
	}
}
