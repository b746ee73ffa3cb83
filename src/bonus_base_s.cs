using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Weapon bonus. It homes in on the player like the rocket pickup and, on overlap, gives the ship
/// weapon index with full energy.
/// </summary>
[Serializable]
public class bonus_base_s : MonoBehaviour
{
	public int index = 1;

	private gg_s my_gg_s;

	public GameObject sound_bonus;

	public virtual void Start()
	{
		my_gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
	}

	public virtual void Update()
	{
		Vector3 ship = my_gg_s.transform.position;
		if (Mathf.Abs(transform.position.z - ship.z) < 13 && Mathf.Abs(transform.position.y - ship.y) < 13)
		{
			((GameObject)Instantiate(sound_bonus, transform.position, Quaternion.Euler(0, 0, 0))).SendMessage("set_volume", UnityBuiltins.parseFloat(PlayerPrefs.GetString("sound_value")));
			my_gg_s.weapon_type = index;
			my_gg_s.energy = 1;
			Destroy(gameObject);
		}
		// A thirtieth of the distance per frame, standing still while the ship is dead.
		if (!(my_gg_s.hp <= 0))
		{
			transform.position = transform.position + new Vector3(0, ship.y - transform.position.y, ship.z - transform.position.z) * (1f / 30);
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
}
