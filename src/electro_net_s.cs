/*
 * Shows a net whose plane roll jitters randomly each frame and deletes itself on its 41st update;
 * pause and play freeze or resume both by toggling enabled.
 */
using UnityEngine;

[System.Serializable]
public class electro_net_s : MonoBehaviour {
    public GameObject plane;//Базовый плейн сетки.
    private int time=0;//Таймер удаления.
    
public void Start () {
} 
		
public void Update () {
time+=1;//Отсчит для удаления сетки.
if(time>40)Destroy(gameObject);

// Roll is redrawn every frame between -10 and +10 degrees.
plane.transform.localRotation=Quaternion.Euler(0,90,-10+Random.value*20);
}//update
public void pause(){
	enabled=false;
}
////////////////////////////////////////////
public void play(){
	enabled=true;
}
////////////////////////////////////////////
}
