using UnityEngine;

[System.Serializable]
public class mini_boss3_s : MonoBehaviour {
    
    public gg_s my_gg_s;
    private int i;
    private GameObject[] all_fire;
    private GameObject[] all_bullets;
    private GameObject[] all_electro;
    private GameObject[] all_lasers;
    private GameObject[] all_simple_bullets;
    private int size=35;//high&width
    public float hp=1;
    private int under_electro=0;
    private GameObject my_net;
    public GameObject electro_net;
    private int verefy_rel=0;
    public Material white_mat;//Матерьял на который меняем материял корабля при попадании.
    private Material self_mat; //Текущий материял
    private Component[] renderers; //Рендереры, в которых меняем материяль на попадание. 
    private Renderer curr_rend; //"резервный" рендерер.
    private int flash=0;//Тороба для обработки матерьяловов. 
    private float pre_hp; //таймер жизней.
    public GameObject bonus;
    public GameObject bullet;
    private enemy_bullet_s bullet_s;
    public GameObject my_camera;
    private int bullet_rel=0;
    private int step=0;
    public GameObject cannon;
    private int angle=0;
    private float speed=1;
    private int step2=0;
    private int bullet_rel2=0;
    private float[] smooth_move_vars = new float[10];//Оставки для плавного перемещения корабля.
    private float pre_y;
    private int bonus_rel=0;
    private bonus_base_s bonus_s;
    private gameplay_gui_s gui;//боевой GUI.
    private int dir=0;
    private float rot=0; //rotation
    private int lazer_rel=0;
    public GameObject end;
    public GameObject sound_shot;

/// <summary>
/// Runs once; renderers[0] must exist, and its material is kept as the one restored after every hit
/// flash.
/// </summary>
public void Start () {
		pre_hp=hp;//Записываем все жизни якоря.
		renderers=gameObject.GetComponentsInChildren(typeof(Renderer));//получаем рендереры корабля в массив.
		self_mat=renderers[0].renderer.material;//Сохраняем рендерер
		gui=GameObject.Find("gui_drawer").GetComponent("gameplay_gui_s") as gameplay_gui_s;//получаем Гуи в геймплее.
		gui.show_boss_hp=1;//Включаем показ шкалы жизней
		////////////////////////////////////
		my_gg_s.enemy_created++;//Увеличиваем количество создавших противников.
		speed=1f;//скорость = 1
		audio.volume=my_gg_s.sound_value;//Устанавливаем громкость звуков = громкости звуков.
} 
		
public void Update () {
		float sp=2.2f;//Скорость пули мини-босса.
		// step is reset on every leg change but is not read anywhere else in this class.
		step++;
	
		// dir is a four-state cycle 0→1→2→3→0; each leg ends 200 units past the camera and
		// repositions the boss for the next one.
		if (dir==0){
			rot+=2;
			transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-speed);
			transform.rotation=Quaternion.Euler(0,-180,rot);
		if(transform.position.z<my_camera.transform.position.z-200){
			dir=1;
			step=0;	
			}
		}
		
		if (dir==1){
			rot-=2;
			transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+speed);
			transform.rotation=Quaternion.Euler(0,0,rot);
		if(transform.position.z>my_camera.transform.position.z+200){
			dir=2;
			// Leaving leg 1 puts the boss 100 above the camera and 0..50 ahead of it, so the
			// downward leg starts above the view.
			transform.position=new Vector3(transform.position.x,my_camera.transform.position.y+100,transform.position.z);
			transform.position=new Vector3(transform.position.x,transform.position.y,my_camera.transform.position.z+Random.value*50);
			step=0;	
				
			}
		}
		
		if (dir==2){
		rot+=2;	
		transform.position=new Vector3(transform.position.x,transform.position.y-speed,transform.position.z);
		transform.rotation=Quaternion.Euler(90,-180,rot);
			if(transform.position.y<my_camera.transform.position.y-200){
			dir=3;
			transform.position=new Vector3(transform.position.x,transform.position.y,my_camera.transform.position.z+Random.value*50);
			step=0;
				
			}
		}
		
		if (dir==3){
		rot-=2;
		transform.position=new Vector3(transform.position.x,transform.position.y+speed,transform.position.z);
		transform.rotation=Quaternion.Euler(270,-180,rot);
			if(transform.position.y>my_camera.transform.position.y+200){
			// Closing the cycle puts the boss back at camera height, 150 ahead, ready for the
			// z-descending leg.
			dir=0;
			transform.position=new Vector3(transform.position.x,my_camera.transform.position.y,transform.position.z);
			transform.position=new Vector3(transform.position.x,transform.position.y,my_camera.transform.position.z+150);
			step=0;
			}
		}
		bullet_rel+=1;//отсчитываем для стрельбы пулями.
		// Every 70 frames: 15 bullets 25 degrees apart (375 degrees, so the ring closes), shifted
		// by a random 1..20 offset so rings don't repeat.
		if(bullet_rel==70){
			bullet_rel=0;
			angle=(int)Mathf.Ceil(Random.value*20);
			(Instantiate(sound_shot,new Vector3(0,0,0),Quaternion.Euler(0,0,0)) as GameObject).SendMessage("set_volume",my_gg_s.sound_value);
			//Создаем пулю в уголке круга.
			for(i=0;i<15;i++){
			bullet_s=(Instantiate(bullet,cannon.transform.position,Quaternion.Euler(100+(i*25+angle),0,0)) as GameObject).GetComponent("enemy_bullet_s") as enemy_bullet_s;
			bullet_s.my_camera=my_camera;//Говорим о камере боссу.
			bullet_s.my_gg_s=my_gg_s;//Отправляем главный код.
			// sp is cast to int, so 2.2 arrives as a speed of 2.
			bullet_s.speed=(int)sp;
			bullet_s.transform.localScale+=new Vector3(1,1,1);
			}
		}
		verefy_rel+=1;//Отсчитываем с которого момента проверяем попадания.
		// Hits are checked only every second frame, which halves the per-frame cost of the tag
		// searches.
		if(verefy_rel==2){
			verefy_rel=0;
			bullets_verefy();
		}
		flashing();//ДЛя смены цвета
		//////////Репортаж о смерти) 
		if(hp<=0){
			if(Random.value>0.8f)Instantiate(bonus,transform.position,Quaternion.Euler(0,0,0));
			Destroy(gameObject);
			gui.show_boss_hp=0;//Выключаем шкалу жизней.
			Instantiate(end,transform.position,transform.rotation);
		}
	
		//////Отсчет для дропа бонуса.
		bonus_rel+=1;
		// 801 frames between guaranteed bonuses; the random index is 1 or 2, and 0 only if
		// Random.value is exactly 0.
		if(bonus_rel>800){//Через 20 секунд жрем бонус.
			bonus_rel=0;
			bonus_s=(Instantiate(bonus,new Vector3(0,my_camera.transform.position.y,my_camera.transform.position.z+150),Quaternion.Euler(0,0,0)) as GameObject).GetComponent("bonus_base_s") as bonus_base_s;//Создаем перед полем бонусы.
			bonus_s.index=(int)Mathf.Ceil(Random.value*2);
		}
		gui.boss_hp=hp;//Устанавливаем значение жизней босса в гуе босса.	
}//update\\\\\\\\\\\\\\\\\\\\\\\\\\\\
public void pause(){ 
	enabled=false;
}
////////////////////////////////////////////
public void play(){
	enabled=true;
}
////////////////////////////////////////////
//Функция проверки пуль на попадание.
public void bullets_verefy(){
	var vls=0f;//значение высоты.
	var hs=0f;//значение ширины.
	// All damage is divided by 1500, so hp 1 needs about 1500 damage points; e.g. a fire hit with
	// power_level 15 takes 30/1500 = 0.02.
	var vizit=1500f; //Для того чтобы корабль долго жил)))
	/////////проверка огня первого\второго типа////////
	all_fire=GameObject.FindGameObjectsWithTag("fire"); // ищем пули огня
		for (i=0; i<all_fire.Length; i++){
		 hs=Mathf.Abs(transform.position.z-all_fire[i].transform.position.z); //Высчитываем, попали мы в него или не попали по высоте.
	 	 vls=Mathf.Abs(transform.position.y-all_fire[i].transform.position.y); //По ширине.
		if(vls<(size*1.5f) && hs<(size)){//если попали.
				hp-=(15+my_gg_s.power_level)/vizit;
				all_fire[i].SendMessage("enemy_collision");//Уничтожаем пулю.
			}
	 	}
		//////////fire laser//////////
		if(my_gg_s.weapon_type==3){//Если огненный суперлазер.
			vls=Mathf.Abs(my_gg_s.transform.position.y-transform.position.y);//Проверка высоты, ширины нет, потому что он попадает всегда.
			if(!(vls>=size)){
				// The fire laser only hurts when the boss is ahead of the player in z, and only
				// every second check, i.e. every fourth frame.
				if(transform.position.z > my_gg_s.transform.position.z){//Если корабль впереди нас.
					lazer_rel++;
					if(lazer_rel==2){//Таймер чтобы не перебивало на попадании.
						lazer_rel=0;
						hp-=(6+my_gg_s.power_level)/vizit;					
					}
				}
			}
		}
		////////<simple bullets verefy>///////
		all_simple_bullets=GameObject.FindGameObjectsWithTag("simple_bullet");//Переписываем массив с пулями простого типа.
		for (i=0; i<all_simple_bullets.Length; i++){
		 hs=Mathf.Abs(transform.position.z-all_simple_bullets[i].transform.position.z); //Высчитываем, попали мы в него или не попали по высоте.
	 	 vls=Mathf.Abs(transform.position.y-all_simple_bullets[i].transform.position.y); //По ширине.
		if(vls<(size/1.3f) && hs<(size/1.5f)){//если попали.
				// A simple bullet scaled above 1 does a flat 10; otherwise damage comes from
				// damage_calc.
				if(all_simple_bullets[i].transform.localScale.x>1){
					hp-=10/vizit;//Уменьшаем жистн на 10
				}
				else{
					hp-=my_gg_s.damage_calc()/vizit;
				}
				all_simple_bullets[i].SendMessage("enemy_collision");//Уничтожаем пулю.
			}
	 	}
		///////////electro laser///////////////
		if(my_gg_s.weapon_type==4){//Если анигиляторная пушка.
			vls=Mathf.Abs(my_gg_s.transform.position.y-transform.position.y);//Проверка высоты, ширины нет, потому что он попадает всегда.
			hs=Mathf.Abs(my_gg_s.transform.position.z-transform.position.z);
			if(!(vls>=size*1.5f) && !(hs>=size*1.5f)){//Если в радиусе попадания
				// The electro weapon hits on about half the checks, at 10/1500 each.
				if(Random.value>0.5f){//Для бустрого расхода энергии.
				hp-=10/vizit;				
				}
			}
		}
	
		//////////////kamikaze shield////////////
		if(my_gg_s.hp>0 && my_gg_s.invisibility<=0  && my_gg_s.kamikaze_aura==null){//Если мы живы и нет невидимости	
			vls=Mathf.Abs(my_gg_s.transform.position.y-transform.position.y);//Проверка высоты, ширины нет, потому что он попадает всегда.
			hs=Mathf.Abs(my_gg_s.transform.position.z-transform.position.z);
			if(!(vls>=size) && !(hs>=size)){//Если в радиусе попадания
				my_gg_s.screen_x-=20;//Наносим ему урон.
				my_gg_s.invisibility=40;
				my_gg_s.hp-=20;//Если выжили становимся невидимыми на 40 тиков.			
			}		
		}
}
//////////Смена цвета при попадании./////////////
public void flashing(){
		if(pre_hp!=hp){//Если произошло изменение жизни босса.
			pre_hp=hp;
			flash=3;//Флешим три тика.
		}
		if (flash>0){//Когда флешим.
			if(flash==3){//Только на первом тике
				 foreach(Component rend in renderers){
			rend.renderer.material=white_mat;//Меняем материял на белый.
		}
			}	
			flash-=1;//Уменьшаем отсчет.	
	}
	if(flash==0){//На нуле.	
		flash=-1;//ставим -1 чтобы началось задержать на материяле при наводке
			foreach(Component rend in renderers){
			rend.renderer.material=self_mat;//Ставим норм.
		}
	}
}
////////////////////////////////////////////
//////////Плавное передвижение////////////
public bool smooth_move_process(){
	  var complete=false;//Окончательный ответ функции.
	  var s1=0;
	  var s2=0;
	//Высчитываем однократное приращение вдоль.
	  var dif_z=Mathf.Abs(transform.position.z-smooth_move_vars[2]);
	   var dif_y=Mathf.Abs(transform.position.y-smooth_move_vars[1]);
if(dif_z>smooth_move_vars[4]/2){
	   smooth_move_vars[6]+=smooth_move_vars[7];
}
else{
	  smooth_move_vars[6]-=smooth_move_vars[7];//Замедляемся.
	  if(smooth_move_vars[6]<=0){
	  smooth_move_vars[6]=0;
	  s2=1;  
	  }
}
	   
if(dif_y>smooth_move_vars[3]/2){
	   smooth_move_vars[5]+=smooth_move_vars[7];
}
else{
	  smooth_move_vars[5]-=smooth_move_vars[7];//Замедляемся.
	  if(smooth_move_vars[5]<=0){
	  smooth_move_vars[5]=0;
	  s1=1; 
	  }	
}
				
// Both direction tests are needed; at the exact target neither moves.
if(!(transform.position.z>=smooth_move_vars[2])){//Если мы не в нужном месте.
			   transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+smooth_move_vars[6]);
}
		if(!(transform.position.z<=smooth_move_vars[2])){
		       transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-smooth_move_vars[6]);
		}
		
		if(!(transform.position.y>=smooth_move_vars[1])){///Если выравнивается по высоте
			   transform.position=new Vector3(transform.position.x,transform.position.y+smooth_move_vars[5],transform.position.z);
		}
		
		if(!(transform.position.y<=smooth_move_vars[1])){
		       transform.position=new Vector3(transform.position.x,transform.position.y-smooth_move_vars[5],transform.position.z);
	   	}
	   
  // Done when both speeds have braked to zero, or at once if the acceleration is zero, which would
  // otherwise never finish.
  if(s1==1 && s2==1)complete=true;
  if(smooth_move_vars[7]==0)complete=true;
   return complete;	
}
////////<Инициализатор плавного передвижения>////////
public void smooth_move_target(Vector3 position, float speed){
 smooth_move_vars[0]=position.x;
 smooth_move_vars[1]=position.y;
 smooth_move_vars[2]=position.z;
 smooth_move_vars[4]=Mathf.Ceil(Mathf.Abs(transform.position.z-smooth_move_vars[2]));
 smooth_move_vars[3]=Mathf.Ceil(Mathf.Abs(transform.position.y-smooth_move_vars[1]));
 smooth_move_vars[6]=0;
 smooth_move_vars[5]=0;
 smooth_move_vars[7]=speed;
}
///////////////////////////////
public void hp_down(float value){//На вход значения.
	hp-=value;//Отнимаем значения.
}
}
