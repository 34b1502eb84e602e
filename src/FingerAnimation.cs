/*
 * Blinks a pointer sprite: frame 2 after 0.5 s, then back to frame 1 at 1 s while idle, or at 2 s
 * once Set has placed and shown it. Stop clears the flag and hides it.
 */
using UnityEngine;

public class FingerAnimation : MonoBehaviour {
	public UISprite finger;
	public bool animation = false;
	
	float time = 0;
	
	// Update is called once per frame
	void Update () {
		
		time += Time.deltaTime;
		
		if(!animation){
			
			if(time > 0.5f){
				finger.spriteName = "finger_2";
				
				if(time > 1.0f){
					finger.spriteName = "finger_1";
					time = 0;
				}
			}
			
		}else{
			
			if(time > 0.5f){
				finger.spriteName = "finger_2";
				
				if(time > 2.0f){
					finger.spriteName = "finger_1";
					time = 0;
				}
			}
		}
	}
	
	public void Set(float x,float y){
		transform.localPosition = new Vector3(x,y,0);
		animation = true;
		gameObject.SetActive(true);
	}
	
	public void Stop(){
		animation = false;
		gameObject.SetActive(false);
	}
}
