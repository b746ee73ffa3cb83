using UnityEngine;

/// <summary>
/// The background: the camera's background colour. set_color picks the base colour, change_color
/// tints it, and each frame the colour eases back to the base by a tenth of the gap.
/// </summary>
public class back_controller_s : MonoBehaviour
{
	GameObject my_camera;
	Color norm_color;
	Color base_color;
	Color color;
	
	public virtual void Start ()
	{
		my_camera = GameObject.Find ("camera");
		norm_color = my_camera.camera.backgroundColor;
		base_color = norm_color;
		color = norm_color;
	}
	
	public virtual void Update ()
	{
		color = color + (base_color - color) / 10;
		my_camera.camera.backgroundColor = color;
	}
	
	public virtual void set_color (string name)
	{
		if (name == "black") base_color = Color.black;
		else base_color = norm_color;
	}
	
	/// <summary>
	/// p holds a colour (p[0], p[1], p[2]) and how much of it is added, in percent (p[3]).
	/// </summary>
	public virtual void change_color (float[] p)
	{
		color = base_color + new Color (p[0], p[1], p[2], 0) * (p[3] / 100);
		my_camera.camera.backgroundColor = color;
	}
}
