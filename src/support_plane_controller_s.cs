/*
 * Scripted support strafe. At frame 30 it spawns a plane 80 above and 120 behind the camera, which
 * eases forward and fires bullets in a sweeping arc. After frame 200 the plane accelerates and
 * rolls away. Both objects are destroyed once the plane is 160 past the camera.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class support_plane_controller_s : MonoBehaviour
{
	private int step = 0;

	private GameObject my_plane;

	public GameObject plane_mesh;

	public GameObject bullet;

	private GameObject my_camera;

	private float speed_z = 0.4f;

	private float speed_y = 0;

	private int rel = 0;

	private int bullet_angle = 30;

	private gg_s gg_s = null;

	public virtual void Start()
	{
		my_camera = GameObject.Find("camera");
		gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
		audio.volume = UnityBuiltins.parseFloat(PlayerPrefs.GetString("sound_value"));
	}

	public virtual void Update()
	{
		step++;
		if (step == 30)
		{
			Vector3 start_pos = new Vector3(0, my_camera.transform.position.y + 80, my_camera.transform.position.z - 120);
			my_plane = (GameObject)Instantiate(plane_mesh, start_pos, Quaternion.Euler(0, 0, 0));
		}
		if (step >= 30)
		{
			// While more than 10 behind, the plane closes a twentieth of the z gap and a tenth of
			// the y gap to 30 above the camera. Otherwise it creeps 0.4 forward.
			if (!(my_camera.transform.position.z - my_plane.transform.position.z <= 10))
			{
				Vector3 position = my_plane.transform.position;
				position.z += (my_camera.transform.position.z - position.z) / 20;
				position.y += (my_camera.transform.position.y + 30 - position.y) / 10;
				my_plane.transform.position = position;
			}
			else
			{
				Vector3 position = my_plane.transform.position;
				position.z += 0.4f;
				my_plane.transform.position = position;
			}
			rel++;
			// rel resets after passing 5, so a shot fires every sixth frame, first at frame 35
			// with angle 30. The angle rises 6 per shot before frame 80 and falls after.
			if (step < 185 && rel > 5)
			{
				rel = 0;
				simple_bullet_s my_bullet = ((GameObject)Instantiate(bullet, my_plane.transform.position, Quaternion.Euler(bullet_angle, 0, 0))).GetComponent("simple_bullet_s") as simple_bullet_s;
				my_bullet.my_camera = my_camera;
				my_bullet.transform.localScale = my_bullet.transform.localScale + new Vector3(1, 0, 0);
				my_bullet.gg_s = gg_s;
				if (step < 80)
				{
					bullet_angle += 6;
				}
				else
				{
					bullet_angle -= 6;
				}
			}
		}
		if (step > 200)
		{
			speed_z += 0.1f;
			speed_y += 0.03f;
			Vector3 position = my_plane.transform.position;
			position.z += speed_z;
			position.y += speed_y;
			my_plane.transform.position = position;
			my_plane.transform.Rotate(0, 0, speed_y * 10);
			if (!(my_plane.transform.position.z <= my_camera.transform.position.z + 160))
			{
				Destroy(my_plane);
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
