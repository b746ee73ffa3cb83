using UnityEngine;

[System.Serializable]
public class fire_bullet_s : MonoBehaviour {
    public GameObject my_plane;//plane
    private float tile_x=0;//Смещения текстур.
    public GameObject my_camera;//camera
	private float speed=4.5f;//скорость полета	
    public GameObject small_ball;//Сссылка на малый шарик после удаления.
    public GameObject ball1;//Огненные шары.
    public GameObject ball2;
    public GameObject ball3;
	private float scale=0;//Для увеличения по мере силы
    public gg_s my_gg_s;//Наш главный код.
	private float max_scale;//Максимальный множитель scale
    private gameplay_gui_s gui;
    private int step=0;
    
    
public void Start () {
	// Starting at scale 0 lets the ball grow in at 0.1 per frame.
	transform.localScale=new Vector3(0,0,0);//Обнуляем масштаб.
	max_scale=my_gg_s.power_level;//установка size по силе огня.
    // Final scale is 0.8 + power_level/3.5, e.g. power_level 7 gives 2.8, reached after 28 frames.
    max_scale/=3.5f;//Деля на три, т.к. var привышает 500.
    gui=GameObject.Find("gui_drawer").GetComponent("gameplay_gui_s") as gameplay_gui_s;
} 
		
public void Update () {
		//Обработка увеличения шарика по мере силы огня;
		if(scale<(0.8f+max_scale)){
			scale+=0.1f;//Увеливаем масштаб.
		transform.localScale=new Vector3(scale,scale,scale);	
		}
	
		transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+speed);
	////////////<Вращение шаров для эффекта)>////////////
		ball1.transform.Rotate(0,0,-4);
		ball3.transform.Rotate(0,0,5);
		ball2.transform.Rotate(0,0,3);

		tile_x+=0.05f;
		// Wrapping keeps the texture offset in 0..1 so the float doesn't keep growing.
		if(tile_x>1){
			tile_x-=1;
		}
		ball2.renderer.material.mainTextureOffset=new Vector2(tile_x,0);
		/////Уничтожаем пулю ушедшую в задничку
		if(transform.position.z>my_camera.transform.position.z+130){//Если пуля улетела назад-удаляем.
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
	
	small_ball_s ball=null;
	// The burst needs the camera passed on, as it gets no other reference.
	ball=(Instantiate(small_ball,transform.position,Quaternion.Euler(50,0,0)) as GameObject).GetComponent("small_ball_s") as small_ball_s;
	ball.my_camera=my_camera;//Посылаем в пульку координаты камеры
	Destroy(gameObject);//Сжигаем.
}
}
