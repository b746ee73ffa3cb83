/*
 * Flies one simple shot forward, speeding up each frame, and destroys it once it is more than 130
 * units ahead of the camera in z. Start picks its material and size from the ship's power_level.
 * An enemy hit credits the ship 2 money and removes the shot.
 */
using UnityEngine;

public class simple_bullet_s : MonoBehaviour
{
	public GameObject my_plane;
	public GameObject my_camera;
	float speed = 3;
	float scale = 20;
	public gg_s gg_s;
	
	public Material mat1;
	public Material mat2;
	public Material mat3;
	public Material mat4;
	
	public virtual void Start ()
	{
		// gg_s must be assigned before Start; power levels 1 to 4 choose a material and larger
		// stretch, any other value keeps the prefab look.
		if (this.gg_s.power_level == 1) {
			my_plane.renderer.material = mat1;
		}
		if (this.gg_s.power_level == 2) {
			my_plane.renderer.material = mat2;
			transform.localScale = (transform.localScale + new Vector3(0, 0.03f , 1));
		}
		if (this.gg_s.power_level == 3) {
			my_plane.renderer.material = mat3;
			transform.localScale = (transform.localScale + new Vector3(0, 0.04f , 1.2f));
		}
		if (this.gg_s.power_level == 4) {
			my_plane.renderer.material = mat4;
			transform.localScale = (transform.localScale + new Vector3(0, 0.07f , 1.7f));
		}
	}
	
	public virtual void Update ()
	{	
		// Speed grows 0.6 per frame: 3.6 units on the first frame, 4.2 on the second.
		speed += 0.6f;
		
		transform.Translate(Vector3.forward * speed);
		
		if (transform.position.z > my_camera.transform.position.z + 130) {
			Destroy(gameObject);
		}
	}
	
	public virtual void pause ()
	{
		enabled = false;
	}

	public virtual void play ()
	{
		enabled = true;
	}
	
	public virtual void enemy_collision() {
		// The shot is destroyed even when no ship reference is set.
		if (gg_s != null) {
			gg_s.money += 2;
		}
		Destroy(gameObject);
	}	
}
