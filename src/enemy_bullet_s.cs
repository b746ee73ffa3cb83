using UnityEngine;

[System.Serializable]
public class enemy_bullet_s : MonoBehaviour {
    public GameObject my_camera;//camera
    public gg_s my_gg_s;//Наш главный код.
    public int speed=2;//скорость полета

public void Start () {
} 

public void Update () {
		transform.Translate(Vector3.forward*speed);
		// Hits a live, not blinking ship without a kamikaze aura when within 5 in z and y.
		if(my_gg_s.hp>0 && my_gg_s.invisibility<=0 && my_gg_s.kamikaze_aura==null){
			if(Mathf.Abs(my_gg_s.transform.position.z-transform.position.z)<5 && Mathf.Abs(my_gg_s.transform.position.y-transform.position.y)<5){
				my_gg_s.hp-=10;
				my_gg_s.invisibility=40;
				Destroy(gameObject);
			}
		}
		/////Уничтожаем пулю далеко от камеры
		if(Mathf.Abs(transform.position.z-my_camera.transform.position.z)>200 || Mathf.Abs(transform.position.y-my_camera.transform.position.y)>200){
			Destroy(gameObject);
		}
}//update
public void pause(){
	enabled=false;
}
////////////////////////////////////////////
public void play(){
	enabled=true;
}
}
