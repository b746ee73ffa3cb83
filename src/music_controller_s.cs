/*
 * Component whose Start and Update are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class music_controller_s : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
