/*
 * Drives a bonus-stage icon whose object name, a number from 1000 to 1006, picks a bonus type and
 * an unlock window measured by how many entries the saved stage-star list holds. Init reads the
 * index and then applies the lock. A locked icon deactivates its own object. An unlocked one
 * routes taps to LoadStage, which passes the bonus type to the ready window.
 */
using UnityEngine; 
using System.Collections.Generic;

public class BonusStageIcon : MonoBehaviour 
{
	//private
	//=============================================================
	private int bonusType;
	private int stageIndex;
	public UISprite sprite;
	public UISprite newsprite;
	
	public GameObject lockIcon;

	public bool unlockFlag { get ; private set ;}

	
	private bool clearFlag = false;
	public GameObject lockObject;

	// Use this for initialization
	void Start () 
	{
		Init();
	}
	public void Init()
	{
		InitStageIndex();
		InitLock();
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	private void LoadStage()
	{
		WorldManager.SetStageNumber(stageIndex);
		StageSelectManager stageSelectManager = (StageSelectManager)FindObjectOfType(typeof(StageSelectManager));
		stageSelectManager.OpenReadyWindow(clearFlag, bonusType);
	}
	
	void InitStageIndex()
	{
		// Must be a bare integer such as 1000, or int.Parse throws.
		stageIndex = int.Parse(this.gameObject.name); // worldindex stageindex のところのstageindex
	}
	
	void InitLock()
	{
		List<int> stageStars = WorldManager.GetStageStars();
		int stageStarsCount = WorldManager.GetStageStarsCount();
		string stageName = WorldManager.GetStageName();
		
		unlockFlag = false;

		// The count is the number of stages with a star entry. Some windows close again: 1001
		// shows only for 7 to 19 entries and 1002 only for 11 to 24, so with 20 entries 1001 is
		// hidden while 1004 appears. Any other name leaves bonusType at 0 and the icon locked.
		switch (stageIndex)
		{
		case 1000:
			bonusType = 3;
			if(SaveData.instance.data.stageStars.Count >=3){
				unlockFlag = true;
			}
			break;
		case 1001:
			bonusType = 2;
			if(SaveData.instance.data.stageStars.Count >=7 && SaveData.instance.data.stageStars.Count < 20){
				unlockFlag = true;
			}
			break;
		case 1002:
			bonusType = 1;
			if(SaveData.instance.data.stageStars.Count >=11 && SaveData.instance.data.stageStars.Count < 25){
				unlockFlag = true;
			}
			break;
		case 1003:
			bonusType = 3;
			if(SaveData.instance.data.stageStars.Count >=15){
				unlockFlag = true;
			}
			break;
		case 1004:
			bonusType = 2;
			if(SaveData.instance.data.stageStars.Count >=20){
				unlockFlag = true;
			}
			break;
		case 1005:
			bonusType = 1;
			if(SaveData.instance.data.stageStars.Count >=25){
				unlockFlag = true;
			}
			break;
		case 1006:
			bonusType = 3;
			if(SaveData.instance.data.stageStars.Count >=30){
				unlockFlag = true;
			}
			break;
		}
		
		clearFlag = false;
		
		// The flag is set when PlayerPrefs holds 0 or no value for key "Stage_<index>Clear", e.g.
		// "Stage_1000Clear". It then shows newsprite.
		if(stageIndex-1 >= 0 && PlayerPrefs.GetInt("Stage_" + stageIndex + "Clear" , 0) == 0){
			clearFlag = true;
		}
		
		if(unlockFlag){
			TouchMessage touchMessage = GetComponent<TouchMessage>();
			if(touchMessage.sendObjects.Count <= 0){
				touchMessage.sendObjects.Add(new TouchMessage.SendObject());
			}
			touchMessage.sendObjects[0].sendObject = this.gameObject;
			touchMessage.sendObjects[0].methodName = "LoadStage";
		}else{
			// A locked icon hides its whole object as well as removing the touch handler.
			this.gameObject.SetActive(false);
			Destroy(GetComponent<TouchMessage>());

		}
		
		if(clearFlag){
			newsprite.gameObject.SetActive(true);
		}else if(lockObject.activeSelf){
			lockObject.SetActive(false);
		}
	}
	
}//public class BonusStageIcon : MonoBehaviour 
