/*
 * Spins the blade 30 degrees about its y axis each frame until pause disables it.
 */
using System;
using UnityEngine;

[Serializable]
public class rotate_blade_s : MonoBehaviour
{
	public GameObject blade;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		blade.transform.Rotate(0, 30, 0);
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
