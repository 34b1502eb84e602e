/*
 * Builds one numbered button on the stage-select screen: the stage number comes from the object's
 * name, it is drawn with up to three digit sprites, and the button is locked or unlocked from the
 * saved star list in WorldManager. Init must run InitStageIndex before InitLock, because the lock
 * rules read stageIndex. An unlocked button wires its TouchMessage to LoadStage, which picks the
 * stage and opens the ready window.
 */
using UnityEngine; 
using System.Collections.Generic;

public class Bonus1 : MonoBehaviour 
{
	//private
	//=============================================================
	private int stageIndex;
	
	public UISprite num1,num2,num3;
	public UISprite sprite;
	
	public GameObject lockIcon;

	public bool unlockFlag { get ; private set ;}

	
	private bool clearFlag = false;
	public GameObject lockObject;

	// Use this for initialization
	void Start () 
	{
		Init();
	}
	/// <summary>
	/// Public so a caller can redo the number and lock setup after Start, for example once the star
	/// data has changed.
	/// </summary>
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
		// The second argument is fixed at 1 here, while bonus icons pass their own type.
		stageSelectManager.OpenReadyWindow(clearFlag, 1);
	}
	
	void InitStageIndex()
	{
		// The object name must be a bare integer, or int.Parse throws.
		stageIndex = int.Parse(this.gameObject.name); // worldindex stageindex のところのstageindex
		if(stageIndex > WorldManager.GetStageTotal()){
			gameObject.SetActive(false);
			return;
		}

		// One digit, e.g. 7: the tens and hundreds sprites are hidden and num1 is centred at x=0.
		// Two digits, e.g. 42: num2 sits at -12 showing num_4 and num1 at 12 showing num_2. From
		// 100 up, all three keep their scene positions.
		if (stageIndex < 10) {
			num3.gameObject.SetActive(false);
			num2.gameObject.SetActive(false);
			num1.transform.localPosition = new Vector3(0, num1.transform.localPosition.y, num1.transform.localPosition.z);
		}
		else if (stageIndex < 100) {
			num3.gameObject.SetActive(false);
			num2.transform.localPosition = new Vector3(-12, num1.transform.localPosition.y, num1.transform.localPosition.z);
			num1.transform.localPosition = new Vector3(12, num1.transform.localPosition.y, num1.transform.localPosition.z);
		}
		num3.spriteName = "num_" + ((stageIndex /100)%10);
		num2.spriteName = "num_" + ((stageIndex / 10)%10);
		num1.spriteName = "num_" + ((stageIndex /  1) % 10);
	}
	
	void InitLock()
	{
		// The list is indexed by stage minus one, and each entry is that stage's star count.
		List<int> stageStars = WorldManager.GetStageStars();
		int stageStarsCount = WorldManager.GetStageStarsCount();
		string stageName = WorldManager.GetStageName();
		
		
		// The first stage with no entry yet, stageStarsCount + 1, is tinted white.
		if(stageIndex == stageStarsCount + 1){
			sprite.color = Color.white;
		}
		
		// Stage 1 is always unlocked. For it the previous-stage check below is skipped, since
		// stageIndex-2 is negative.
		unlockFlag |= stageIndex == 1;
		
		// 1個前
		if(stageIndex-1 - 1 >= 0 && stageIndex-1 - 1 < stageStarsCount){
			// A later stage unlocks only when the stage before it has at least one star. For stage
			// 5 this reads stageStars[3].
			unlockFlag = stageStars[stageIndex-1 - 1] > 0;
		}
		
		clearFlag = false;
		// 1個後
		if(stageIndex-1 >= 0 && stageIndex-1 < stageStarsCount){
			clearFlag = stageStars[stageIndex-1] > 0;
		}
		
		// Locked buttons are greyed and lose their TouchMessage, so taps do nothing. Unlocked ones
		// reuse or create the first send slot.
		if(unlockFlag){
			TouchMessage touchMessage = GetComponent<TouchMessage>();
			if(touchMessage.sendObjects.Count <= 0){
				touchMessage.sendObjects.Add(new TouchMessage.SendObject());
			}
			touchMessage.sendObjects[0].sendObject = this.gameObject;
			touchMessage.sendObjects[0].methodName = "LoadStage";
		}else{
			sprite.color = new Color(100f / 255f, 100f / 255f, 100f / 255f);
			Destroy(GetComponent<TouchMessage>());
		}
		
		// lockObject is shown exactly when this stage has stars, i.e. clearFlag.
		if(clearFlag){
			if(!lockObject.activeSelf){
				lockObject.SetActive(true);
			}
		}else if(lockObject.activeSelf){
			lockObject.SetActive(false);
		}
	}
	
}//public class Bonus1 : MonoBehaviour 
