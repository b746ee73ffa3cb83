/*
 * Sound object that destroys itself once its frame count passes destroy_time. set_volume, reached
 * by SendMessage in other scripts, sets its audio volume.
 */
using System;
using UnityEngine;

[Serializable]
public class sound_s : MonoBehaviour
{
	public float destroy_time;

	private int step = 0;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		step++;
		if (!(step <= destroy_time))
		{
			Destroy(gameObject);
		}
	}

	public virtual void set_volume(float value)
	{
		audio.volume = value;
	}
}
