using UnityEngine;

[System.Serializable]
public class laser_bullet_s : MonoBehaviour {
    public GameObject my_plane;//plane1
    public GameObject my_plane2;//plane2
    public GameObject plane_up;//up
    public GameObject plane_down;//dowm
    public GameObject left_plane;//left
    public GameObject right_plane;//right
    public GameObject my_camera;//camera
	private float speed=4;//скорость полета	
	private float scale=0.3f;//scale
    private float scale2=0.2f;//scale2
    private float tile_x=0;//Смещения текстур.
    public gg_s my_gg_s;//Наш главный код.
    public GameObject ring;//Кольдо.
    private int ring_rel=0;//Рел клоьца.
    private gameplay_gui_s gui;
    private int step=0;
    ///////////<Sound>////////
    public GameObject sound_laser;//Звук спавнить.
    private float sound_value;//Значение громкости звука.
    private int sound_rel=0;//Рел для спавна звука.
    
    
public void Start () {
// End planes are detached so they can be placed in world space; they are therefore destroyed by
// hand along with the beam.
left_plane.transform.parent=null;//отвязываем.
right_plane.transform.parent=null;
GameObject.Find("back_controller").SendMessage("set_color","black");//Устанавливаем фонообоину в черный цвет.
gui=GameObject.Find("gui_drawer").GetComponent("gameplay_gui_s") as gameplay_gui_s;
gui.flash=1;//Включаем флешметр

// Volume is read as a string pref and parsed, not taken from gg_s.
sound_value=UnityScript.Lang.UnityBuiltins.parseFloat(PlayerPrefs.GetString("sound_value"));
} 

public void Update () {
	sound_rel++;
	// A laser sound every 17 frames.
	if(sound_rel==17){//Спавним раз в 0.25 сек.
		sound_rel=0;
		(Instantiate(sound_laser,transform.position,Quaternion.Euler(0,0,0)) as GameObject).SendMessage("set_volume",sound_value*0.9f);
	}
	
plane_up.transform.Rotate(15,0,0);
plane_down.transform.Rotate(-15,0,0);

left_plane.transform.localRotation=Quaternion.Euler(0,90,Random.value*360);
right_plane.transform.localRotation=Quaternion.Euler(0,90,Random.value*360);
	//Ставим его позицию по противнику и лучу.
	transform.position=my_gg_s.transform.position+new Vector3(0,0,25);
	left_plane.transform.position=transform.position+new Vector3(0,3,-10);
	right_plane.transform.position=transform.position+new Vector3(0,3,210);
	////Наращиваем высоту и ширину луча.
	if(scale<18){//ширина.
	  scale+=1;	
	}
	tile_x+=0.1f;
		if(tile_x>1){
			tile_x-=1;
		}
	// speed is fixed at 4, so only the scale2 cap of 2 stops the height growth.
	if(speed>3 && scale2<2){//высота.
		scale2+=0.1f;
	}
	//НАращиваем значения на ректор.
	transform.localScale=new Vector3(1,scale2,scale);
	my_plane2.renderer.material.mainTextureOffset=new Vector2(tile_x,0);
	my_plane.renderer.material.mainTextureOffset=new Vector2(tile_x,0);
	plane_up.renderer.material.mainTextureOffset=new Vector2(tile_x,0);
	plane_down.renderer.material.mainTextureOffset=new Vector2(tile_x,0);
///////СОздаем ореол
ring_rel+=1;
// A ring every 10 frames, given this beam so it can follow and die with it.
if(ring_rel==10){//Алогоритм спавна кольца super
	ring_rel=0;
var ring1=(Instantiate(ring,transform.position+new Vector3(20,0,0),Quaternion.Euler(0,150,0)) as GameObject).GetComponent("laser_ring_s") as laser_ring_s;
ring1.ray=gameObject;//Посылаем в кольдо наш объект.
}
if(my_gg_s.weapon_type!=3){//Если нашей пушки уже нет.
	Destroy(gameObject);	
	Destroy(right_plane);	
	Destroy(left_plane);	
}	
} //update\\\\\\\\\\\\\\\\\\\\\\\\\\\\
public void pause(){
	enabled=false;
}
////////////////////////////////////////////
public void play(){
	enabled=true;
}
////////////////////////////////////////////
public void enemy_collision(){
	Destroy(gameObject);
	Destroy(right_plane);
	Destroy(left_plane);
}
}
