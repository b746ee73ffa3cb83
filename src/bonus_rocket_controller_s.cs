/*
 * Frame-counted sequence. At frame 50 it spawns a rocket 80 above and 100 behind the camera, then
 * moves it 2.2 in z and down 2 each frame. Once the rocket is more than 100 below the camera it is
 * destroyed. Nine frames later the explosion spawns at the camera and this controller destroys
 * itself.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class bonus_rocket_controller_s : MonoBehaviour
{
	public GameObject rocket;

	public GameObject bonus_rocket_exp;

	private int step = 0;

	private int exp_step = 0;

	private GameObject my_camera;

	private GameObject my_rocket;

	private Vector3 pos;

	public virtual void Start()
	{
		my_camera = GameObject.Find("camera");
	}

	public virtual void Update()
	{
		step++;
		if (step == 50)
		{
			pos = new Vector3(0, my_camera.transform.position.y + 80, my_camera.transform.position.z - 100);
			my_rocket = (GameObject)Instantiate(rocket, pos, Quaternion.Euler(-45, 0, 0));
		}
		// exp_step stays 0 only until the rocket is destroyed, so this branch stops touching it
		// afterwards.
		if (step > 50 && exp_step == 0)
		{
			Vector3 position = my_rocket.transform.position;
			position.z += 2.2f;
			position.y -= 2;
			my_rocket.transform.position = position;
			if (!(my_rocket.transform.position.y >= my_camera.transform.position.y - 100))
			{
				Destroy(my_rocket);
				exp_step++;
			}
		}
		if (exp_step > 0)
		{
			exp_step++;
			if (exp_step == 10)
			{
				pos = new Vector3(0, my_camera.transform.position.y, my_camera.transform.position.z);
				Instantiate(bonus_rocket_exp, pos, Quaternion.Euler(0, 0, 0));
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
}
