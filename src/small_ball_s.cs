using UnityEngine;

[System.Serializable]
public class small_ball_s : MonoBehaviour {
    private float speed=3;//скорость полета	
    public GameObject my_camera;//camera
    private int time=0;//Время жизни.
    private float scale=1;//Для увеличения по мере силы
    public GameObject plane1;
    public GameObject plane2;
    public GameObject plane3;
    private float alpha=1;
	
public void Start () {
	//Ставим этим планам рандомные стартовые позиции поворота.
plane1.transform.Rotate(0,0,Random.value*360);
plane2.transform.Rotate(0,0,Random.value*360);
plane3.transform.Rotate(0,0,Random.value*360);
} 
		
public void Update () {
		transform.position=new Vector3(transform.position.x+1,transform.position.y,transform.position.z);
        
	plane1.transform.Rotate(0,0,30);//вращаем
plane2.transform.Rotate(0,0,-8);//вращаем
plane3.transform.Rotate(0,0,8);//вращаем

plane1.renderer.material.SetColor("_TintColor",new Color(1,1,1,alpha));
plane2.renderer.material.SetColor("_Color",new Color(1,1,1,alpha));
// plane2 uses _Color while the others use _TintColor, so their materials need those properties;
// plane3 runs at half alpha.
plane3.renderer.material.SetColor("_TintColor",new Color(1,1,1,alpha/2));
		
		scale+=0.3f;//Увеличиваем размер шара.
	
	//////Убиваем после 7 тиков
	time+=1;
	if(time>7){
		alpha-=0.1f;//Уменьшаем степень показа.
		if(alpha<=0){
			Destroy(gameObject);//Уничтожаем мелкий шар после степени = 0.
		}
		
	}
	 /////////
	transform.localScale=new Vector3(scale,scale,scale);
	
		
}//update


public void pause(){
	enabled=false;
}
////////////////////////////////////////////
public void play(){
	enabled=true;
}
////////////////////////////////////////////
public void enemy_collision(){

}
}
