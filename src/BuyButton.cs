/*
 * Shop button that fills a shared BuyWindow with this item's id, titles, sprite and texts, then
 * opens it normally or directly. It registers a success handler, named by buySuccessMethodName, to
 * be called on this object. Each BuySuccess handler changes SaveData, saves, and reports a
 * category code, amount and before/after values through SendPurchaseData. The static helpers map a
 * Category to a sprite name or grant items straight into the save data.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyButton : MonoBehaviour 
{
	/// <summary>
	/// Values are grouped in blocks: basic items, board items from 11, diamond packs from 21,
	/// unlocks from 31. Handlers pass these numbers as the first SendPurchaseData argument.
	/// </summary>
	public enum Category
	{
		AdFree = 0,
		Coin = 1,
		Cash = 2,
		ContinueTicket = 3,
		GachaTicket = 4,
		LifeUp = 5,
		
		Hammer = 11,
		Rainbow = 12,
		LifeLimitPlus = 13,
		Bomb = 14,
		Cross = 15,

		Diamond_1 = 21,
		Diamond_2 = 22,
		Diamond_3 = 23,
		Diamond_4 = 24,
		Diamond_5 = 25,
		Diamond_6 = 26,

		StageUnlock = 31,
		DifficultStageUnlock = 32,

		Cat = 41
	};
	
	public BuyWindow buyWindow;
	/// <summary>
	/// Name of a private handler on this object, for example BuySuccessDiamond2. It is stored in
	/// the window's success list.
	/// </summary>
	public string buySuccessMethodName;
	
	public string itemId;
	public string titleJp;
	public string titleEn;
	public string itemSpriteName;
	public string textJp;
	public string textEn;
	public bool buyDirectFlag = false;
	public List<CallMethod> buySpecialMethodList;
	
	/// <summary>
	/// Both flags are checked on click, so with both set one click calls Open and then DirectOpen
	/// on the same window.
	/// </summary>
	public bool onClickFlag = true;
	
	//=============================================================
	//function
	//=============================================================
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	//=============================================================
	//private
	//=============================================================
	private void OnClick()
	{
		if (!enabled){
			return;
		}

		if(onClickFlag){
			OpenBuyWindow();
		}
		
		if(buyDirectFlag){
			DirectBuyItem();
		}
	}
	
	public void OpenBuyWindow()
	{
		//if button is clicked ..
		buyWindow.buySccessMethodList.Clear();
		// Clearing first keeps handlers registered by another button from running for this
		// purchase.
		buyWindow.buySccessMethodList.Add(new CallMethod(this.gameObject, buySuccessMethodName, string.Empty));
		
		buyWindow.itemId = itemId;
		buyWindow.titleJp = titleJp;
		buyWindow.titleEn = titleEn;
		buyWindow.itemSprite.spriteName = itemSpriteName;
		buyWindow.textJp = textJp;
		buyWindow.textEn = textEn;
		
		// The list is assigned by reference, so the window and this button share the same list
		// object.
		buyWindow.buySpecialMethodList = buySpecialMethodList;
		
		buyWindow.Open();

	}
	public void DirectBuyItem()
	{
		//if button is clicked ..
		buyWindow.buySccessMethodList.Clear();
		buyWindow.buySccessMethodList.Add(new CallMethod(this.gameObject, buySuccessMethodName, string.Empty));
		
		buyWindow.itemId = itemId;
		buyWindow.titleJp = titleJp;
		buyWindow.titleEn = titleEn;
		buyWindow.itemSprite.spriteName = itemSpriteName;
		buyWindow.textJp = textJp;
		buyWindow.textEn = textEn;
		
		buyWindow.buySpecialMethodList = buySpecialMethodList;
		
		buyWindow.DirectOpen();
		
	}
	
	//---------------------------------------------------
	//item確定...
	//---------------------------------------------------
	private void BuySuccessLifePoint()
	{
		int pointOriginal = SaveData.instance.data.chancePoint;
		// The grant grows with the life limit: with addChance 3, the player gets 8 points.
		SaveData.instance.data.chancePoint += 5 + SaveData.instance.data.addChance;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData(5,5 + SaveData.instance.data.addChance,pointOriginal,SaveData.instance.data.chancePoint,99);
	}
	
	//---------------------------------------------------
	//コンティニューチケット..
	//---------------------------------------------------
	private void BuySccessContinueTicket()
	{
		SaveData.instance.data.diamondPoint+=2;
		SaveData.instance.Save();
		GameSystem.instance.Continue();
		buyWindow.SendPurchaseData(3,1,SaveData.instance.data.continuePoint - 1,SaveData.instance.data.continuePoint,99);

	}
	
	//---------------------------------------------------
	//Life limits + 3 ...
	//---------------------------------------------------
	private void BuySuccessAddLifeLimit()
	{
		SaveData.instance.data.addChance += 3;
		// Refills life to the new maximum instead of adding to it. With addChance 0 becoming 3,
		// chancePoint becomes 8 and the report shows 5 to 8.
		SaveData.instance.data.chancePoint = 5 + SaveData.instance.data.addChance;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData(13,3,5 + SaveData.instance.data.addChance -3,5 + SaveData.instance.data.addChance,1000);
	}

	private void BuySuccessDiamond1()
	{
		SaveData.instance.data.diamondPoint += 3;
		SaveData.instance.Save();
		// The before value is rebuilt as the new total minus the pack size. The Diamond handlers
		// differ only in pack size and the final argument.
		buyWindow.SendPurchaseData(21,3,SaveData.instance.data.diamondPoint - 3,SaveData.instance.data.diamondPoint,99);

	}
	private void BuySuccessDiamond2()
	{
		SaveData.instance.data.diamondPoint += 8;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData(22,8,SaveData.instance.data.diamondPoint - 8,SaveData.instance.data.diamondPoint,450);
	}
	private void BuySuccessDiamond3()
	{
		SaveData.instance.data.diamondPoint += 20;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData(23,20,SaveData.instance.data.diamondPoint - 20,SaveData.instance.data.diamondPoint,850);

	}
	private void BuySuccessDiamond4()
	{
		SaveData.instance.data.diamondPoint += 45;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData(24,45,SaveData.instance.data.diamondPoint - 45,SaveData.instance.data.diamondPoint,2000);

	}
	private void BuySuccessDiamond5()
	{
		SaveData.instance.data.diamondPoint += 65;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData(25,65,SaveData.instance.data.diamondPoint - 65,SaveData.instance.data.diamondPoint,3800);
	}
	private void BuySuccessDiamond6()
	{
		SaveData.instance.data.diamondPoint += 420;
		SaveData.instance.Save();
		buyWindow.SendPurchaseData(26,420,SaveData.instance.data.diamondPoint - 420,SaveData.instance.data.diamondPoint,5200);
	}

	
	private void BuySuccessStageUnlock()
	{
		// Reports 15 extra stages, or 25 when playLockStage is exactly 35. The report is sent
		// before AddPlayLockStage, so the current value is the before value.
		int addStage = 15;
		if(SaveData.instance.data.playLockStage == 35){
			addStage = 25;
		}
		//playlockStage
		buyWindow.SendPurchaseData(31,addStage,SaveData.instance.data.playLockStage,SaveData.instance.data.playLockStage + addStage,99);
		SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Ticket);
	}
	
	/// <summary>
	/// Any category with no case, such as AdFree or Cash, sets the sprite name to an empty string.
	/// itemId is not used.
	/// </summary>
	public static string SetSpriteName(UISprite sprite, Category category, int itemId)
	{
		string spriteName = string.Empty;
		
		switch(category)
		{
		case Category.ContinueTicket:
			spriteName = "continue";
			break;
		case Category.Coin:
			spriteName = "coin";
			break;
		case Category.LifeUp:
			spriteName = "life";
			break;
		case Category.Hammer:
			spriteName = "sword";
			break;
		case Category.Rainbow:
			spriteName = "block_19_1";
			break;
		case Category.LifeLimitPlus:
			spriteName = "add_life";
			break;
		case Category.Bomb:
			spriteName = "block_16_1";
			break;
		case Category.Cross:
			spriteName = "block_14_1";
			break;
		case Category.Diamond_1:
			spriteName = "soul";
			break;
		case Category.StageUnlock:
			spriteName = "frame_6_1";
			break;
		case Category.DifficultStageUnlock:
			spriteName = "frame_6_6";
			break;
		}
		
		sprite.spriteName = spriteName;
		
		return spriteName;
	}
	
	/// <summary>
	/// Adds itemNum of the given item to SaveData and then saves. The two unlock cases also switch
	/// world mode and reload the current scene.
	/// </summary>
	public static void GetItem(Category category, int itemId, int itemNum)
	{
		switch(category){
		case Category.ContinueTicket:
			SaveData.instance.data.continuePoint += itemNum;
			break;
		case Category.LifeUp:
			SaveData.instance.data.chancePoint += itemNum;
			break;
		case Category.LifeLimitPlus:
			SaveData.instance.data.addChance += itemNum;
			SaveData.instance.data.chancePoint += itemNum;
			break;
		case Category.Coin:
			SaveData.instance.data.coin += itemNum;
			break;
		case Category.Diamond_1:
			SaveData.instance.data.diamondPoint+= itemNum;
			break;	
		case Category.StageUnlock:
			
			WorldManager.worldMode = WorldManager.Mode.Normal;
			
			// itemId is used as a star value: the first itemNum stages are raised to at least
			// itemId and appended if missing. With stars [2], itemNum 3 and itemId 1, the list
			// becomes [2,1,1], and each stage is saved.
			for(int i = 0 ; i < itemNum; i++)
			{
				//unlock
				//goto next stage
				if(SaveData.instance.data.stageStars.Count < i + 1){
					SaveData.instance.data.stageStars.Add(itemId);
				}else if (SaveData.instance.data.stageStars[i] < itemId){
					SaveData.instance.data.stageStars[i] = itemId;
				}
				SaveData.instance.StageSave(0, i + 1, SaveData.instance.data.stageStars[i]);
			}
			SceneManager2.instance.Load(Application.loadedLevelName);
			break;
		case Category.DifficultStageUnlock:
			
			// Same as the normal unlock, but it fills the difficult star list and saves under
			// world 1.
			WorldManager.worldMode = WorldManager.Mode.Difficult;
			
			for(int i = 0 ; i < itemNum; i++)
			{
				//unlock
				//goto next stage
				if(SaveData.instance.stageStarsData.difficult.Count < i + 1){
					SaveData.instance.stageStarsData.difficult.Add(itemId);
				}else if (SaveData.instance.stageStarsData.difficult[i] < itemId){
					SaveData.instance.stageStarsData.difficult[i] = itemId;
				}
				SaveData.instance.StageSave(1, i + 1, SaveData.instance.stageStarsData.difficult[i]);
			}
			SceneManager2.instance.Load(Application.loadedLevelName);
			break;			
		}
		
		
		
		
		SaveData.instance.Save();
	}
	
}//public class BuyButton : MonoBehaviour 
