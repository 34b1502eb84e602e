/*
 * Shows a short hit effect sprite over a target and then hides itself. Play or PlayEnemy places
 * the object, picks a magic or plain sprite and sets playflag. Update then either steps through
 * the four magic frames or waits 0.3 s before deactivating.
 */
using UnityEngine;

public class EffectAnimation : MonoBehaviour {
	public UISprite sprite;
	public bool playflag = false;
	float time = 0;
	bool magicFlag;
	int imageId;

	void Start(){

	}

	/// <summary>
	/// Even when not playing, the clock still runs and the object deactivates past 0.3 s, leaving
	/// playflag as it is.
	/// </summary>
	void Update(){
		
		if(playflag) {
			time += Time.deltaTime;
			if(magicFlag){
				// Magic effects step through four frames at 0.1 s each, then hide from 0.4 s on.
				if(time < 0.1f){
					sprite.spriteName = "ef_magic_"+imageId+"_1";
				}else if(time < 0.2f){
					sprite.spriteName = "ef_magic_"+imageId+"_2";
				}else if(time < 0.3f){
					sprite.spriteName = "ef_magic_"+imageId+"_3";
				}else if(time < 0.4f){
					sprite.spriteName = "ef_magic_"+imageId+"_4";
				}else{
					gameObject.SetActive(false);
					playflag = false;
					time = 0;
				}
			}else{
				if(time > 0.3f){
					gameObject.SetActive(false);
					playflag = false;
					time = 0;
				}
			}
		}else{
			time += Time.deltaTime;
			if(time > 0.3f){
				gameObject.SetActive(false);
				time = 0;
			}
		}
	}

	/// <summary>
	/// Places the effect 75 units above the target in local space and uses the ef_damage sprite for
	/// plain hits.
	/// </summary>
	public void PlayEnemy(GameObject target,int imageId,bool magicFlag){
		transform.localPosition = target.transform.localPosition + Vector3.up * 75f;
		gameObject.SetActive(true);
		this.imageId = imageId;
		if(magicFlag){
			sprite.spriteName = "ef_magic_" + imageId + "_1";
			this.magicFlag = true;
		}else{
			sprite.spriteName = "ef_damage_" + imageId;
			this.magicFlag = false;
		}
		playflag = true;
	}

	/// <summary>
	/// Copies the target's world position with no offset and uses the ef_enemy sprite for plain
	/// hits.
	/// </summary>
	public void Play(GameObject target,int imageId,bool magicFlag){
		transform.position = target.transform.position;
		gameObject.SetActive(true);
		this.imageId = imageId;
		if(magicFlag){
			sprite.spriteName = "ef_magic_" + imageId + "_1";
			this.magicFlag = true;
		}else{
			sprite.spriteName = "ef_enemy_" + imageId;
			this.magicFlag = false;
		}
		playflag = true;
	}
}
