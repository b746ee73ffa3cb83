/*
 * Pickup that homes in on the player object found as "gg". When it overlaps the player, it plays a
 * bonus sound at the stored volume, spawns the support plane controller and destroys itself. It
 * does not move while the player's hp is zero or less.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class bonus_plane_s : MonoBehaviour
{
	private gg_s my_gg_s;

	public GameObject support_plane_controller;

	public GameObject sound_bonus;

	public virtual void Start()
	{
		my_gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
	}

	public virtual void Update()
	{
		if (collision(gameObject, my_gg_s.gameObject, 13))
		{
			((GameObject)Instantiate(sound_bonus, transform.position, Quaternion.Euler(0, 0, 0))).SendMessage("set_volume", UnityBuiltins.parseFloat(PlayerPrefs.GetString("sound_value")));
			Instantiate(support_plane_controller, transform.position, Quaternion.Euler(0, 0, 0));
			Destroy(gameObject);
		}
		// Atan2 takes the z difference first, so Sin below gives the z share of the direction and
		// Cos gives the y share.
		float angle = Mathf.Atan2(my_gg_s.transform.position.z - transform.position.z, my_gg_s.transform.position.y - transform.position.y);
		// Each step covers a thirtieth of the y/z distance. From 60 units away it moves 2, then
		// 58/30, so it slows as it nears.
		float speed = Vector2.Distance(new Vector2(my_gg_s.transform.position.z, my_gg_s.transform.position.y), new Vector2(transform.position.z, transform.position.y)) / 30;
		if (!(my_gg_s.hp <= 0))
		{
			Vector3 position = transform.position;
			position.z += Mathf.Sin(angle) * speed;
			position.y += Mathf.Cos(angle) * speed;
			transform.position = position;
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

	/// <summary>
	/// True only when the z and y differences are both strictly under size; x is never checked.
	/// </summary>
	public virtual bool collision(GameObject obj1, GameObject obj2, int size)
	{
		bool result = false;
		if (!(obj1.transform.position.z <= obj2.transform.position.z - size))
		{
			if (!(obj1.transform.position.z >= obj2.transform.position.z + size))
			{
				if (!(obj1.transform.position.y <= obj2.transform.position.y - size))
				{
					if (!(obj1.transform.position.y >= obj2.transform.position.y + size))
					{
						result = true;
					}
				}
			}
		}
		return result;
	}
}
