/*
 * Runs the result screen as a four-state machine in Update: a waiting state, a coin count-up, an
 * experience hand-out to five units, and a finished state. Open must run after the earned amounts,
 * the five units, their experience tables, image ids and ranks have been assigned, because it
 * reads them to fill labels and compute per-frame steps. Tap starts the coin phase or skips to its
 * end. When the experience phase ends, the units' levels and experience and the new coin total are
 * written to SaveData, and either a follow-up window or the retry button appears.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultWindow : MonoBehaviour {

	public enum Mode {
		stand,
		coin,
		exp,
		finish,
	}
	
	/// <summary>
	/// getCoin and getExp are the earned amounts. getExp is counted down to zero during the exp
	/// phase, so afterwards it no longer holds the earned total.
	/// </summary>
	public float getCoin;
	public float getCoinAnimation;
	public float getExp;
	public float getCurrentCoin;
	/// <summary>
	/// Per-frame steps set by Open. The counting advances by frame, not by elapsed time.
	/// </summary>
	public float animationCoin;
	public float animationExp;
	public float animationCurrentCoin;
	public UILabel getCoinLabel;
	public UILabel currentCoinLabel;
	public UILabel getexpLabel;
	public bool rankingSendFlag = false;
	public MessageWindow window;
	public GameObject Filter;
	public TouchMessage retryButton;
	public UISprite retryLogo;
	public GameObject fingerAnimation;

	public UISprite player1Sprite;
	public UISprite player2Sprite;
	public UISprite player3Sprite;
	public UISprite player4Sprite;
	public UISprite player5Sprite;
	public UISprite player1Gauge;
	public UISprite player2Gauge;
	public UISprite player3Gauge;
	public UISprite player4Gauge;
	public UISprite player5Gauge;
	public UILabel player1Level;
	public UILabel player2Level;
	public UILabel player3Level;
	public UILabel player4Level;
	public UILabel player5Level;
	public UISprite player1Max;
	public UISprite player2Max;
	public UISprite player3Max;
	public UISprite player4Max;
	public UISprite player5Max;
	public UISprite player1Rank;
	public UISprite player2Rank;
	public UISprite player3Rank;
	public UISprite player4Rank;
	public UISprite player5Rank;
	
	public LevelUpAnimation player1LevelUp;
	public LevelUpAnimation player2LevelUp;
	public LevelUpAnimation player3LevelUp;
	public LevelUpAnimation player4LevelUp;
	public LevelUpAnimation player5LevelUp;
	
	/// <summary>
	/// Read once by Open; a rank of 0 hides that unit's rank sprite.
	/// </summary>
	public int player1_Image_Id;
	public int player2_Image_Id;
	public int player3_Image_Id;
	public int player4_Image_Id;
	public int player5_Image_Id;
	public int player1_rank;
	public int player2_rank;
	public int player3_rank;
	public int player4_rank;
	public int player5_rank;
	public float player1Exp;
	public float player2Exp;
	public float player3Exp;
	public float player4Exp;
	public float player5Exp;
	
	public ResourcesBytesLoader newCharactore;
	public MessageWindow getNewCharactoreWindow;
	public MessageWindow getDiamondWindow;
	public bool getNewCharactoreFlag;
	public bool getDiamondFlag;

	[HideInInspector]
	public Tbl_User_Unit player1;
	[HideInInspector]
	public Tbl_User_Unit player2;
	[HideInInspector]
	public Tbl_User_Unit player3;
	[HideInInspector]
	public Tbl_User_Unit player4;
	[HideInInspector]
	public Tbl_User_Unit player5;
	/// <summary>
	/// Indexed by unit_level - 1, where nextlevel is the experience needed to leave that level. A
	/// list with fewer entries than the unit's level throws in Update and UpdateSprite.
	/// </summary>
	public List<Mst_Unit> player1ExpTable;
	public List<Mst_Unit> player2ExpTable;
	public List<Mst_Unit> player3ExpTable;
	public List<Mst_Unit> player4ExpTable;
	public List<Mst_Unit> player5ExpTable;

	public Mode mode;

	void Awake () {
	}
	
	void Start () {
	}

	void Update()
	{
		// Each frame advances the current state; only the coin phase and the exp phase change
		// values, and each one moves itself to the next state when it runs out.
		switch (mode) {
		case Mode.stand:
			fingerAnimation.SetActive(true);
			break;
		case Mode.coin:
			//約1秒かけてCOIN増加
			getCurrentCoin += animationCoin;
			getCoinAnimation -= animationCoin;
			// The phase ends on the frame the remaining counter reaches zero, and the total snaps
			// to the saved coin plus getCoin. Example: 120 coins at 2 per frame finish after 60
			// frames with the total exactly +120.
			if(	getCoinAnimation <= 0 )
			{
				getCoinAnimation = 0.0f;
				getCurrentCoin = SaveData.instance.data.coin + getCoin;
				mode = Mode.exp;
			}
			getCoinLabel.text = ((int)getCoinAnimation).ToString();
			currentCoinLabel.text = ((int)getCurrentCoin).ToString();
			break;
		case Mode.exp:
			// Shrinks the step to what is left so getExp lands on zero. Example: 2 left with a
			// step of 3 gives a step of 2 and ends the phase.
			if((getExp - animationExp) < 0 )
			{
				animationExp += (getExp - animationExp);
			}
			getExp -= animationExp;
			getexpLabel.text = ((int)getExp).ToString();
			
			// Every unit receives the same step, so all five gain the full earned amount.
			player1Exp += animationExp;
			player2Exp += animationExp;
			player3Exp += animationExp;
			player4Exp += animationExp;
			player5Exp += animationExp;
			
			// At most one level-up per unit per frame, and the overflow carries over. Example:
			// level 3 with nextlevel 100 and exp 95+10=105 becomes level 4 with exp 5. Units at
			// level 10 keep accumulating experience without levelling.
			if( player1.unit_level < 10 && player1Exp >= player1ExpTable[(player1.unit_level-1)].nextlevel)
			{
				player1Exp -= player1ExpTable[(player1.unit_level-1)].nextlevel;
				player1.unit_level++;
				player1LevelUp.Play();
			}
			if( player2.unit_level < 10 && player2Exp >= player2ExpTable[(player2.unit_level-1)].nextlevel)
			{
				player2Exp -= player2ExpTable[(player2.unit_level-1)].nextlevel;
				player2.unit_level++;
				player2LevelUp.Play();
			}
			if( player3.unit_level < 10 && player3Exp >= player3ExpTable[(player3.unit_level-1)].nextlevel)
			{
				player3Exp -= player3ExpTable[(player3.unit_level-1)].nextlevel;
				player3.unit_level++;
				player3LevelUp.Play();
			}
			if( player4.unit_level < 10 && player4Exp >= player4ExpTable[(player4.unit_level-1)].nextlevel)
			{
				player4Exp -= player4ExpTable[(player4.unit_level-1)].nextlevel;
				player4.unit_level++;
				player4LevelUp.Play();
			}
			if( player5.unit_level < 10 && player5Exp >= player5ExpTable[(player5.unit_level-1)].nextlevel)
			{
				player5Exp -= player5ExpTable[(player5.unit_level-1)].nextlevel;
				player5.unit_level++;
				player5LevelUp.Play();
			}
			UpdateSprite();
			
			// The new-character window takes precedence over the diamond window, and only one
			// opens. The retry button appears now only if neither flag is set. Otherwise it
			// appears when that window is closed.
			if(	getExp <= 0 )
			{
				mode = Mode.finish;
				if(getNewCharactoreFlag)
				{
					getNewCharactoreWindow.Open();
				}else if(getDiamondFlag)
				{
					getDiamondWindow.Open();
				}
				else
				{
					retryButton.gameObject.SetActive(true);
				}
				
				//UNIT情報更新
				player1.exp = Mathf.RoundToInt(player1Exp);
				player2.exp = Mathf.RoundToInt(player2Exp);
				player3.exp = Mathf.RoundToInt(player3Exp);
				player4.exp = Mathf.RoundToInt(player4Exp);
				player5.exp = Mathf.RoundToInt(player5Exp);
				// Nothing earned is stored before this point. The units are updated, the coin
				// total is truncated to int, and Save runs once, on the frame the phase ends.
				SaveData.instance.oRMAccess.UpdateDataUnit(player1);
				SaveData.instance.oRMAccess.UpdateDataUnit(player2);
				SaveData.instance.oRMAccess.UpdateDataUnit(player3);
				SaveData.instance.oRMAccess.UpdateDataUnit(player4);
				SaveData.instance.oRMAccess.UpdateDataUnit(player5);
				SaveData.instance.data.coin = (int)getCurrentCoin;
				SaveData.instance.Save();
			}
			break;
		}
	}
	
	public void Open()
	{
		// Makes sure the window and its filter are active before the message window opens.
		if(!this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(true);
		}
		
		if(!Filter.gameObject.activeSelf)
		{
			Filter.gameObject.SetActive(true);
		}

		window.Open();

		MainManager.instance.OpenInformationDialog((int)MainManager.IncentiveParamsType.StageResultRate);

		// Resets the time scale to 1. The counting in Update does not depend on it.
		Time.timeScale = 1.0f;
		getCoinAnimation = getCoin;
		// The coin count-up takes 60 frames and the experience hand-out takes 30. Example: 120
		// coins gives 2 per frame and 90 exp gives 3 per frame. Zero earnings give a zero step,
		// and each phase then ends on its first frame.
		animationCoin = getCoin / 60;
		animationExp =  getExp / 30;
		getCurrentCoin = SaveData.instance.data.coin;
		getCoinLabel.text = ((int)getCoin).ToString();
		getexpLabel.text = ((int)getExp).ToString();
		currentCoinLabel.text = ((int)getCurrentCoin).ToString();

		

		// Float working copies let fractional steps accumulate; they are rounded back into the
		// units only when the exp phase ends.
		player1Exp = player1.exp;
		player2Exp = player2.exp;
		player3Exp = player3.exp;
		player4Exp = player4.exp;
		player5Exp = player5.exp;


		UpdateSprite();
		
		player1Sprite.spriteName = "icon_" + player1_Image_Id;
		player2Sprite.spriteName = "icon_" + player2_Image_Id;
		player3Sprite.spriteName = "icon_" + player3_Image_Id;
		player4Sprite.spriteName = "icon_" + player4_Image_Id;
		player5Sprite.spriteName = "icon_" + player5_Image_Id;
		// Rank 0 hides the sprite. Any other value selects the sprite named "rank_" plus the
		// number.
		if (player1_rank == 0) {
			player1Rank.enabled=false;	
		} else {
			player1Rank.enabled=true;				
			player1Rank.spriteName = "rank_"+player1_rank.ToString();

		}
		if (player2_rank == 0) {
			player2Rank.enabled=false;	
		} else {
			player2Rank.enabled=true;				
			player2Rank.spriteName = "rank_"+player2_rank.ToString();
			
		}
		if (player3_rank == 0) {
			player3Rank.enabled=false;	
		} else {
			player3Rank.enabled=true;				
			player3Rank.spriteName = "rank_"+player3_rank.ToString();
			
		}
		if (player4_rank == 0) {
			player4Rank.enabled=false;	
		} else {
			player4Rank.enabled=true;				
			player4Rank.spriteName = "rank_"+player4_rank.ToString();
			
		}
		if (player5_rank == 0) {
			player5Rank.enabled=false;	
		} else {
			player5Rank.enabled=true;				
			player5Rank.spriteName = "rank_"+player5_rank.ToString();
			
		}
	}

	/// <summary>
	/// Opens the message window again.
	/// </summary>
	void ResultFadeFinish()
	{
		window.Open();
	}

	/// <summary>
	/// From stand, starts the coin phase. During the coin phase, applies the same end values the
	/// count-up would reach and moves to exp.
	/// </summary>
	public void Tap()
	{
		switch (mode) {
		case Mode.stand:
			fingerAnimation.SetActive(false);
			mode = Mode.coin;
			break;
		case Mode.coin:
			getCoinAnimation = 0.0f;
			getCurrentCoin = SaveData.instance.data.coin + getCoin;
			getCoinLabel.text = ((int)getCoinAnimation).ToString();
			currentCoinLabel.text = ((int)getCurrentCoin).ToString();
			mode = Mode.exp;
			break;
		// The exp phase cannot be skipped, and taps after it are ignored.
		case ResultWindow.Mode.exp:
			break;
		case Mode.finish:
			break;
		}
	}

	/// <summary>
	/// Redraws each unit's gauge and level label from the working experience values and current
	/// levels.
	/// </summary>
	public void UpdateSprite()
	{		
		// The fill is the share of the current level's requirement already held, e.g. 50 of 200
		// gives 0.25. A nextlevel of 0 or less shows a full gauge and the max marker and avoids
		// dividing by zero.
		if( player1ExpTable[(player1.unit_level-1)].nextlevel > 0 )
		{
			player1Gauge.fillAmount = player1Exp / player1ExpTable[(player1.unit_level-1)].nextlevel;
		}
		else
		{
			player1Gauge.fillAmount = 1.0f;
			player1Max.gameObject.SetActive(true);
		}
		
		if( player2ExpTable[(player2.unit_level-1)].nextlevel > 0 )
		{
			player2Gauge.fillAmount = player2Exp / player2ExpTable[(player2.unit_level-1)].nextlevel;
		}
		else
		{
			player2Gauge.fillAmount = 1.0f;
			player2Max.gameObject.SetActive(true);
		}
		
		if( player3ExpTable[(player3.unit_level-1)].nextlevel > 0 )
		{
			player3Gauge.fillAmount = player3Exp / player3ExpTable[(player3.unit_level-1)].nextlevel;
		}
		else
		{
			player3Gauge.fillAmount = 1.0f;
			player3Max.gameObject.SetActive(true);
		}
		
		if( player4ExpTable[(player4.unit_level-1)].nextlevel > 0 )
		{
			player4Gauge.fillAmount = player4Exp / player4ExpTable[(player4.unit_level-1)].nextlevel;
		}
		else
		{
			player4Gauge.fillAmount = 1.0f;
			player4Max.gameObject.SetActive(true);
		}
		
		if( player5ExpTable[(player5.unit_level-1)].nextlevel > 0 )
		{
			player5Gauge.fillAmount = player5Exp / player5ExpTable[(player5.unit_level-1)].nextlevel;
		}
		else
		{
			player5Gauge.fillAmount = 1.0f;
			player5Max.gameObject.SetActive(true);
		}
		
		player1Level.text = "Lv." + player1.unit_level;
		player2Level.text = "Lv." + player2.unit_level;
		player3Level.text = "Lv." + player3.unit_level;
		player4Level.text = "Lv." + player4.unit_level;
		player5Level.text = "Lv." + player5.unit_level;
	}

	/// <summary>
	/// Closing either follow-up window is what brings up the retry button when a flag blocked it at
	/// the end of the exp phase.
	/// </summary>
	public void CloseWindow()
	{
		getNewCharactoreWindow.Close();
		retryButton.gameObject.SetActive(true);
	}

	public void CloseDiamondWindow()
	{
		getDiamondWindow.Close();
		retryButton.gameObject.SetActive(true);
	}
}
