/*
 * Builds the unit formation screen. On Awake it publishes itself as the static instance and runs
 * InitChara. InitChara clones one icon per saved user unit from a row of template icons, hides the
 * templates and fills the five deck slots from each unit's isdeck value. The slot sprite's color
 * marks its state: white means filled and black means empty. RemoveUnit and RegistrationUnit
 * switch slots between these states, and Enter reads them to decide whether to continue.
 */
using UnityEngine;
using System.Collections.Generic;
using ZDatabase;

public class FormationManagera : MonoBehaviour
{
	public static FormationManagera instance;

	public List<CharaIcon> charaIcon;
	public List<CharaIcon> charaIconsAll;
	public UISprite DeckChara1;
	public UISprite DeckChara2;
	public UISprite DeckChara3;
	public UISprite DeckChara4;
	public UISprite DeckChara5;

	public UISprite DeckChara1Rank;
	public UISprite DeckChara2Rank;
	public UISprite DeckChara3Rank;
	public UISprite DeckChara4Rank;
	public UISprite DeckChara5Rank;


	public MessageWindow messageWindow;
	public UILabel errorLabel;
	/// <summary>
	/// Each extra row of cloned icons sits 150 local units lower than the one before.
	/// </summary>
	private float copyOffsetY=-150f;


	void Awake()
	{
		instance=this;

		InitChara();
	}


	void Update()
	{
	}

	
	
	/// <summary>
	/// 全ユニットの初期化
	/// </summary>
	private void InitChara()
	{

		List<Tbl_User_Unit> unit=SaveData.instance.oRMAccess.GetUnit();



		// Row count is (units - 1) / templates + 1. With 12 units and 5 templates that is 11/5+1 =
		// 3 rows. With 0 units, -1/5 truncates to 0, so one row runs but clones nothing.
		for(int n=0; n<(unit.Count-1)/charaIcon.Count+1; n++){

			for(int i=0;i<charaIcon.Count;i++)
			{
				// The unit index steps by 5 per row, and the count check skips the unfilled tail
				// of the last row.
				if(unit.Count>(n*5+i))
				{
					CharaIcon charaScript=(Instantiate(charaIcon[i].gameObject) as GameObject).GetComponent<CharaIcon>();
					charaScript.unitData=unit[n*5+i];
					charaScript.transform.parent=charaIcon[i].transform.parent;
					charaScript.transform.localScale=(charaIcon[i].transform.localScale);
					charaScript.transform.localPosition=charaIcon[i].transform.localPosition+Vector3.up*n*(copyOffsetY);
					// The name encodes world and position as three digits. World 2, row 0, column
					// 0 gives 0+0+1+200 = "201".
					charaScript.name=(n*charaIcon.Count+i+1+100*WorldManager.GetWorldNumber()).ToString("000");

					charaIconsAll.Add(charaScript);
				}
			}
		}
		// Templates are hidden after cloning, so only the clones stay visible.
		for(int i=0;i<charaIcon.Count;i++)
		{
			charaIcon[i].gameObject.SetActive(false);
		}


		Mst_Unit mstUnit=null;
		for(int i=0;i<unit.Count;i++)
		{
			// The master record for the unit's id and level supplies the image and rank sprites.
			mstUnit=SaveData.instance.oRMAccessMst.GetUnit(unit[i].unit_id, unit[i].unit_level);
			// An isdeck value outside 1 to 5 matches no case, so that unit fills no slot. Slots
			// with no unit keep their inspector color.
			switch(unit[i].isdeck)
			{
			case 1:DeckChara1.color=Color.white;DeckChara1.spriteName="icon_"+mstUnit.imageId;DeckChara1Rank.spriteName="rank_"+mstUnit.rank;break;
			case 2:DeckChara2.color=Color.white;DeckChara2.spriteName="icon_"+mstUnit.imageId;DeckChara2Rank.spriteName="rank_"+mstUnit.rank;break;
			case 3:DeckChara3.color=Color.white;DeckChara3.spriteName="icon_"+mstUnit.imageId;DeckChara3Rank.spriteName="rank_"+mstUnit.rank;break;
			case 4:DeckChara4.color=Color.white;DeckChara4.spriteName="icon_"+mstUnit.imageId;DeckChara4Rank.spriteName="rank_"+mstUnit.rank;break;
			case 5:DeckChara5.color=Color.white;DeckChara5.spriteName="icon_"+mstUnit.imageId;DeckChara5Rank.spriteName="rank_"+mstUnit.rank;break;
			}
		}
		


	}

	/// <summary>
	/// 編成からユニットを取り出し
	/// </summary>
	/// <param name="deckNo">Deck no.</param>
	public void RemoveUnit(int deckNo)
	{
		switch(deckNo)
		{
		// The rank sprite is left as it is; only the icon is blanked and marked empty.
		case 1:DeckChara1.spriteName="white";DeckChara1.color=Color.black;break;
		case 2:DeckChara2.spriteName="white";DeckChara2.color=Color.black;break;
		case 3:DeckChara3.spriteName="white";DeckChara3.color=Color.black;break;
		case 4:DeckChara4.spriteName="white";DeckChara4.color=Color.black;break;
		case 5:DeckChara5.color=Color.black;DeckChara5.spriteName="white";break;
		}
	}

	/// <summary>
	/// 編成にユニット登録
	/// </summary>
	/// <param name="deckNo">Deck no.</param>
	/// <param name="spriteName">Sprite name.</param>
	public void RegistrationUnit(int deckNo, string spriteName, int rank)
	{
		// A deckNo outside 1 to 5 changes nothing.
		switch(deckNo)
		{
		case 1: DeckChara1.spriteName=spriteName; DeckChara1.color=Color.white; DeckChara1Rank.spriteName="rank_" + rank; break;
		case 2: DeckChara2.spriteName=spriteName; DeckChara2.color=Color.white; DeckChara2Rank.spriteName="rank_" + rank; break;
		case 3: DeckChara3.spriteName=spriteName; DeckChara3.color=Color.white; DeckChara3Rank.spriteName="rank_" + rank; break;
		case 4: DeckChara4.spriteName=spriteName; DeckChara4.color=Color.white; DeckChara4Rank.spriteName="rank_" + rank; break;
		case 5: DeckChara5.spriteName=spriteName; DeckChara5.color=Color.white; DeckChara5Rank.spriteName="rank_" + rank; break;
		}
	}
	

	/// <summary>
	/// 編成画面から次に進む
	/// </summary>
	public void Enter()
	{
		// Continuing needs every slot's color to be exactly white, so a single empty or untouched
		// slot blocks it.
		if(DeckChara1.color==Color.white&&DeckChara2.color==Color.white&&DeckChara3.color==Color.white&&DeckChara4.color==Color.white&&DeckChara5.color==Color.white)
		{
			SceneManager2.instance.Load("StageSelect000");
		}
		else
		{
			// The error text is chosen in Japanese or English and then shown in the message
			// window.
			errorLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "編成されていない\nユニットがあります" : "A deck slot\nis empty";
			messageWindow.Open();
		}
	}


}
