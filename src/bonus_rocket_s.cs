/*
 * Pickup that homes in on the player object "gg". On overlap it plays a bonus sound, spawns the
 * rocket controller with this object's rotation, and destroys itself. Each frame it closes a
 * thirtieth of the y/z gap. It stays still while the player's hp is zero or less.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class bonus_rocket_s : MonoBehaviour
{
	private gg_s my_gg_s;

	public GameObject bonus_rocket_controller;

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
			Instantiate(bonus_rocket_controller, transform.position, transform.rotation);
			Destroy(gameObject);
		}
		// The z difference is the first Atan2 argument, so Sin gives the z component and Cos gives
		// the y component below.
		float angle = Mathf.Atan2(my_gg_s.transform.position.z - transform.position.z, my_gg_s.transform.position.y - transform.position.y);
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
	/// Checks z and y only: a hit needs both differences strictly under size, which is 13 here.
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
