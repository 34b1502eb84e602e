/*
 * Sells items for the diamond currency ("Soul") through a shared BuyDiamondWindow. The static
 * itemList is indexed by ItemType, so the enum order must match the list order. OpenBuyWindow
 * registers BuySccessItem first, followed by any extra callbacks, and fills in the price and
 * texts. BuySccessItem then calls AddItem to update SaveData and reports the change through
 * SendUserItemsData. The static helpers read owned amounts and build the localized button and
 * description text.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyDiamondButton : MonoBehaviour 
{
	//---------------------------------------------------
	//購入するアイテム
	//---------------------------------------------------
	public enum ItemType
	{
		ContinueTicket = 0,
		LifeUp	= 1,
		LifeLimitPlus	= 2,
		StagePlayUnlock	= 3,
		/// <summary>
		/// Max equals the entry count of itemList, 4, and is not a valid index.
		/// </summary>
		Max		= 4
	}

	//---------------------------------------------------
	//購入コスト
	//---------------------------------------------------
	[System.Serializable]
	public class Item
	{
		public string titleJP;
		public string titleEN;
		public string textJP;
		public string textEN;
		public string itemSpriteName;
		public int itemPrice;
		public int addNum;
		public BuyDiamondWindow.Category category;
	}
	
	/// <summary>
	/// Order must follow ItemType: index 3 is the stage unlock priced at 5.
	/// </summary>
	public static readonly List<Item> itemList = new List<Item>
	{
		new Item(){titleJP="コンティニューチケット",		titleEN="ContinueTicket",	textJP="+5回動かせるチケットです",textEN="It is the ticket to move five more times",		itemSpriteName="continue",		itemPrice=5,	addNum=1,	category=BuyDiamondWindow.Category.ContinueTicket},
		new Item(){titleJP="ライフポイントx5",			titleEN="LifePoint x5",	textJP="ステージに挑戦するためのポイントです",textEN="It is a point of order to challenge the stage",	itemSpriteName="life",			itemPrice=3,	addNum=5,	category=BuyDiamondWindow.Category.LifeUp},
		new Item(){titleJP="ライフ上限+3",			titleEN="LifeLimit+3",	textJP="ライフ上限が増えます",textEN="Life limit increases.",	itemSpriteName="add_life",			itemPrice=18,	addNum=3,	category=BuyDiamondWindow.Category.LifeLimitPlus},
		new Item(){titleJP="ステージロック解除",			titleEN="StageUnlock",	textJP="ステージのロックを解除します",textEN="I will unlock the stage",	itemSpriteName="frame_6_lock",	itemPrice=5,	addNum=1,	category=BuyDiamondWindow.Category.StageUnlock},
	};
	
	public ItemType itemType;
	public BuyDiamondWindow	buyDiamondWindow;
	public bool directFlag = false;
	/// <summary>
	/// Makes OpenBuyWindow call BuyStart and skip the confirmation Open.
	/// </summary>
	public bool immediateFlag = false;
	public bool faceBookFlag = false;
	
	public bool onClickFlag = true;
	
	//called when an item is purchased
	public List<CallMethod> buySccessMethodList = new List<CallMethod>();
	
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
	
	//--------------------------------------------------
	//購入入力待ち状態
	//--------------------------------------------------
	private void OnClick()
	{
		if(onClickFlag){
			OpenBuyWindow();
		}
	}
	
	public void OpenBuyWindow()
	{
		int i = (int)itemType;
		buyDiamondWindow.itemNo = (int)itemType;
		buyDiamondWindow.buySccessMethodList.Clear();
		
		// The item's own handler goes first, then every non-null extra callback, so the save is
		// updated before the extras run.
		buyDiamondWindow.buySccessMethodList.Add(new CallMethod(this.gameObject, "BuySccessItem",string.Empty));
		
		for(int j = 0,length = buySccessMethodList.Count; j < length; j++)
		{
			if(buySccessMethodList[j] == null){
				continue;
			}
			
			buyDiamondWindow.buySccessMethodList.Add(buySccessMethodList[j]);
		}
		
		
		buyDiamondWindow.titleJp = itemList[i].titleJP;
		buyDiamondWindow.titleEn = itemList[i].titleEN;
		buyDiamondWindow.itemSprite.spriteName = itemList[i].itemSpriteName;
		buyDiamondWindow.textJp = itemList[i].textJP;
		buyDiamondWindow.textEn = itemList[i].textEN;
		
		buyDiamondWindow.itemPrise = itemList[i].itemPrice;
		buyDiamondWindow.directFlag = directFlag;
		buyDiamondWindow.faceBookFlag = faceBookFlag;
		
		if(immediateFlag){
			buyDiamondWindow.BuyStart();
		}else{
			buyDiamondWindow.Open();
		}
	}
	
	private void BuySccessItem()
	{
		int i = (int)itemType;
		// val is the new total after the grant, so val minus addNum is the before value. For
		// LifeLimitPlus these are addChance values, not life points.
		int val = AddItem(itemList[i].category, itemList[i].addNum);
		
		// Stage unlocks are skipped here because AddItem already reports them with the stage
		// counts.
		if(itemType != ItemType.StagePlayUnlock)
		{
			BuyDiamondWindow.SendUserItemsData(
				(int)itemList[i].category, 
				0, 
				0, 
				itemList[i].addNum, 
				val - itemList[i].addNum, 
				val, 
				itemList[i].itemPrice,
				SaveData.instance.data.diamondPoint + itemList[i].itemPrice,
				SaveData.instance.data.diamondPoint);
		}
	}
	
	//---------------------------------------------------
	//Item確定⇒⇒Data保存する
	//---------------------------------------------------
	private int AddItem(BuyDiamondWindow.Category category, int addNum)
	{
		// Every listed case returns early, so the Save below is reached only for a category with
		// no case.
		switch(category)
		{
		case BuyDiamondWindow.Category.ContinueTicket:
			return SaveData.instance.data.continuePoint += addNum;
		case BuyDiamondWindow.Category.LifeUp:
			return SaveData.instance.data.chancePoint += addNum;
		case BuyDiamondWindow.Category.LifeLimitPlus:
			{
			SaveData.instance.data.addChance += addNum;
			SaveData.instance.data.chancePoint += addNum;
			return SaveData.instance.data.addChance;
			}
		case BuyDiamondWindow.Category.StageUnlock:
			{
				int i = (int)itemType;
				//playlockStage
				int addStage = 15;
				if(SaveData.instance.data.playLockStage == 35){
					addStage = 25;
				}
				SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Diamond);
				
				BuyDiamondWindow.SendUserItemsData(
					(int)itemList[i].category, 
					0, 
					0, 
					addStage, 
					SaveData.instance.data.playLockStage - addStage, 
					SaveData.instance.data.playLockStage, 
					itemList[i].itemPrice,
					SaveData.instance.data.diamondPoint + itemList[i].itemPrice,
					SaveData.instance.data.diamondPoint
					);
			}
			return -1;
		}
		
		SaveData.instance.Save();
		return -1;
	}

	/// <summary>
	/// LifeLimitPlus returns the life cap, 5 + addChance. StagePlayUnlock and Max return -1.
	/// </summary>
	public static int GetItemPossession(ItemType itemType)
	{
		switch(itemType)
		{
		case ItemType.ContinueTicket:
			return SaveData.instance.data.continuePoint;
		case ItemType.LifeLimitPlus:
			return SaveData.instance.data.addChance + 5;
		case ItemType.LifeUp:
			return SaveData.instance.data.chancePoint;
		}
		
		return -1;
	}
	
	//---------------------------------------------------
	//ボタンテキスト表示
	//---------------------------------------------------
	const string PriceJP2	="個と交換";
	
	public static string GetPriceButtonText(ItemType itemType){
		
		if(MainManager.instance.GetLanguageIsJapanese(true))
		{
			// With price 5, Japanese gives "Soul5" plus PriceJP2 and English gives "5 Soul".
			return "Soul" + itemList[(int)itemType].itemPrice + PriceJP2;
		}
		else
		{
			return itemList[(int)itemType].itemPrice + " Soul";
		}
	}
	
	//---------------------------------------------------
	//○○○○と交換
	//---------------------------------------------------
	public static string GetDescriptionText(ItemType itemType)
	{
		if(MainManager.instance.GetLanguageIsJapanese(false)){
			return itemList[(int)itemType].textJP;
		}
		else{
			return itemList[(int)itemType].textEN;
		}
	}
	
}//public class BuyDiamondButton : MonoBehaviour 
