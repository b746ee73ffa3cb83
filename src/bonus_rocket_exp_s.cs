/*
 * Screen-clearing blast that starts below and ahead of the camera. It raises the player's shake,
 * grows, scrolls two textures and spins two planes. At frame 50 it destroys every object tagged
 * "enemy" and sends hp_down to each "boss". It then hides its meshes and fades a full-screen white
 * overlay out before destroying itself.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class bonus_rocket_exp_s : MonoBehaviour
{
	private GameObject my_camera;

	public Texture2D white;

	public GameObject mesh;

	public GameObject mesh2;

	public GameObject plane1;

	public GameObject plane2;

	private float alpha = 0;

	private int step = 0;

	private gg_s my_gg_s;

	private int i = 0;

	public GameObject sound_exp;

	public virtual void Start()
	{
		my_camera = GameObject.Find("camera");
		transform.position = new Vector3(0, my_camera.transform.position.y - 120, my_camera.transform.position.z + 50);
		my_gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
		((GameObject)Instantiate(sound_exp, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0))).SendMessage("set_volume", my_gg_s.sound_value * 1.2f);
	}

	public virtual void Update()
	{
		// quake grows 0.4 per frame until it reaches at least 4, so the last step can pass 4
		// slightly.
		if (!(my_gg_s.quake >= 4))
		{
			my_gg_s.quake = my_gg_s.quake + 0.4f;
		}
		step++;
		if (!(transform.localScale.x >= 8))
		{
			transform.localScale = transform.localScale + new Vector3(0.15f, 0.15f, 0.15f);
		}
		// From frame 16 to 50 alpha gains 0.045 per frame, reaching about 1.575. At 0.15 per frame
		// afterwards, it reaches zero about 11 frames later, at frame 61.
		if (step > 15)
		{
			alpha += 0.045f;
		}
		mesh.renderer.material.mainTextureOffset = mesh.renderer.material.mainTextureOffset + new Vector2(0.01f, 0.01f);
		mesh2.renderer.material.mainTextureOffset = mesh2.renderer.material.mainTextureOffset + new Vector2(0.02f, 0.02f);
		plane1.transform.Rotate(15, 15, 15);
		plane2.transform.Rotate(-15, -15, -15);
		if (step == 50)
		{
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
			i = 0;
			while (i < enemies.Length)
			{
				Destroy(enemies[i]);
				i++;
			}
			GameObject[] bosses = GameObject.FindGameObjectsWithTag("boss");
			i = 0;
			while (i < bosses.Length)
			{
				// A boss named "boss4(Clone)" loses 0.07 instead of 0.15.
				if (bosses[i].name == "boss4(Clone)")
				{
					bosses[i].SendMessage("hp_down", 0.07f);
				}
				else
				{
					bosses[i].SendMessage("hp_down", 0.15f);
				}
				i++;
			}
		}
		if (step > 50)
		{
			mesh.renderer.enabled = false;
			mesh2.renderer.enabled = false;
			plane1.renderer.enabled = false;
			plane2.renderer.enabled = false;
			alpha -= 0.15f;
			if (!(alpha > 0))
			{
				Destroy(gameObject);
			}
		}
	}

	public virtual void pause()
	{
		enabled = false;
	}

	public virtual void play()
	{
		enabled = true;
	}

	public virtual void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), white);
	}
}
