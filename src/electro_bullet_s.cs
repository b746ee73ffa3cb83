using UnityEngine;

[System.Serializable]
public class electro_bullet_s : MonoBehaviour {
    public GameObject my_plane;//plane
    public GameObject my_camera;//camera
	private float speed=2;//скорость полета	
    public GameObject net;//Электро-сетка.
	


public void Start () {
	
} 
		
public void Update () {
		speed+=0.2f;
		transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+speed); //От нее летит наша сетка.
		
		/////Уничтожаем пулю ушедшую в задничку
		if(transform.position.z>my_camera.transform.position.z+110){//Если пуля улетела назад-удаляем.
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
////////////////////////////////////////////
//Удаление пули в случае столкновения с противником.
public void enemy_collision(){
	Destroy(gameObject);//Сжигаем.
}
}
