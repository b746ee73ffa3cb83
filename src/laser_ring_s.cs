/*
 * Moves a ring 5 units forward in z each frame at the ray's current height. It deletes itself when
 * the ray is gone, on its 46th update, or once it is behind the ray in z.
 */
using UnityEngine;

[System.Serializable]
public class laser_ring_s : MonoBehaviour {
    private int step=0;
    public GameObject ray;//ray
    
public void Start () {
} 
		
public void Update () {
		if(ray==null){//Если пушка не существует.
		    Destroy(gameObject);	
		}
		else{
			step++;
			if(step>45){
				Destroy(gameObject);//Удаляем спустя 3 секунды.
			}
			
			transform.position=new Vector3(transform.position.x,ray.transform.position.y,transform.position.z);
			transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+5);//Разгоняем.
			
			// Checked after the 5-unit step, so this triggers only when the ray has moved further
			// ahead than the ring.
			if(transform.position.z<ray.transform.position.z){//Если уже выстрелили.
				Destroy(gameObject);//Удаляем ореол.
			}	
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
