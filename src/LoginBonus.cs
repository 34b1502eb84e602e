/*
 * Shows a daily login bonus screen. On start it hides the panel and logo and asks a server whether
 * a bonus is due, passing the device id and lower-cased country code. If the reply's bonus_flg is
 * 1, it updates the consecutive and total login counts in save data, builds a grid of bonus cells
 * from a template, grants today's item and starts the logo fade. Update raises the logo alpha each
 * frame. Once the logo is fully opaque, it opens the message window and shows the particle effect
 * if today's cell holds a real item.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;

public class LoginBonus : UnityEngine.MonoBehaviour {

	/// <summary>
	/// Reply fields read by name from the server JSON: bonus_flg of 1 grants a bonus, and
	/// is_renzoku of 1 counts today as a consecutive login.
	/// </summary>
	[System.Serializable]
	public class LoginBonusFlag
	{
		public int bonus_flg;
		public int is_renzoku;
		public bool eof;
		public int roulette_haba_type = 1;
	}

	/// <summary>
	/// Each numeric value indexes spriteItemNames and spriteScls, so those lists must keep this
	/// order and have an entry for every value.
	/// </summary>
	public enum Items
	{
		None 	 = 0,
		Heart 	 = 1,
		Continue = 2,
		Diamond1 = 3,
		Diamond2 = 4,
		Recover	 = 5,
		Rivival	 = 6,
		Coin1	 = 7,
		Coin2	 = 8,
	}

	private const string totalText1Jp		= "通算ログイン";
	private const string totalText2Jp		= "日目";
	private const string totalText1En		= "Day ";
	private const string totalText2En		= " total login.";
	private const string continueText1Jp	= "連続ログイン";
	private const string continueText2Jp	= "日目";
	private const string continueText1En	= "Day ";
	private const string continueText2En	= " consecutive login.";

	public GameObject		loginBonusPanel;
	public UISprite			loginBonusLogo;
	public bool				loginBonusLogoFade;
	public MessageWindow	messageWindow;
	public GameObject		dispFilter;
	public GameObject		bonusParticle;
	public UILabel			totalLabel;
	public UILabel			continueLabel;
	public UILabel 			itemLabel;

	private LoginBonusFlag				loginBonusFlag;
	/// <summary>
	/// Static, so the last reply's consecutive flag survives re-creating this component.
	/// </summary>
	private static int					continueFlag;
	private List<LoginBonusBase>		bonusList = new List<LoginBonusBase>();

	public	LoginBonusBase				bonusBase;
	public	Vector3						offsetPos;
	public	int							bonusTotalY;
	public	int							continueDay;
	public	int							totalDay;
	public	List<Items>					items;
	private Vector3						pos;
	private bool						particleFlag;

	/// <summary>
	/// The entry at index 0 is empty because None has no icon.
	/// </summary>
	private List<string> spriteItemNames = new List<string>()
	{
		string.Empty,
		"life",
		"continue",
		"soul_1",
		"soul_3",
		"recovery",
		"revival",
		"coin_500",
		"coin_1000"
	};
	
	public List<Vector2> spriteScls;

	// メソッド連携用フラグ
	public static bool isBonus = false;

	// Use this for initialization
	void Start () {
		InitOpenAnimation();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateOpenAnimation();
	}

	public void InitOpenAnimation()
	{
		// The panel stays hidden unless the server confirms a bonus. If the request fails, the
		// failure handler does nothing, so it stays hidden.
		if( loginBonusPanel.activeSelf == true )
		{
			loginBonusPanel.SetActive( false );
			dispFilter.gameObject.SetActive( false );
		}
		
		loginBonusLogo.alpha	= 0;
		loginBonusLogoFade		= false;
		
		JsonManager.Create(
			"https://203.0.113.10:8080/defense2web/rest/user/checkUtil",
			(operation) => {
				LoginBonusFlagSuccess(operation);
			},
			(operation) => {
				LoginBonusFlaggFailure(operation);
			},
			null,
			"device_id",
			Global.deviceId,
			"country_code",
			Global.country.ToLower()
		).Start();
	}
	
	private void UpdateOpenAnimation()
	{
		if( loginBonusLogoFade == true )
		{
			// The alpha rises by one per second of frame time, so the fade lasts about a second
			// before ResultFadeFinish runs once.
			loginBonusLogo.alpha += Time.deltaTime;
			if( loginBonusLogo.color.a >= 1 )
			{
				loginBonusLogoFade = false;
				ResultFadeFinish();
			}
		}
	}

	private void LoginBonusFlagSuccess(JsonOperation jo)
	{
		int bonusFlg = 0;
		if(jo != null)
		{
			loginBonusFlag	= jo.GetJson<LoginBonusFlag>();
			if(loginBonusFlag != null)
			{
				bonusFlg 		= loginBonusFlag.bonus_flg;
				continueFlag = loginBonusFlag.is_renzoku;
			}
		}
		// bonusFlg starts at 0, so a null reply or an unparsable body means no bonus.
		if(bonusFlg == 1)
		{
			isBonus = true;
			this.InitLoginBonus();
			this.Open();
		}
	}
	
	private void LoginBonusFlaggFailure(JsonOperation jo)
	{
		
	}

	/// <summary>
	/// ログインボーナスを開く
	/// </summary>
	public void Open()
	{
		// Ignores repeat calls while a fade is in progress.
		if( loginBonusLogoFade == true ) return;

		loginBonusLogoFade = true;
		loginBonusPanel.SetActive(true);
		dispFilter.gameObject.SetActive(true);
	}
	
	private void ResultFadeFinish()
	{
		messageWindow.Open();

		// particleFlag is set in InitLoginBonus only when today's cell is not None.
		if( bonusParticle.activeSelf == false && particleFlag == true )
		{
			bonusParticle.SetActive( true );
		}
	}
	
	/// <summary>
	/// ログインボーナスの初期化
	/// </summary>
	public void InitLoginBonus() {
		int count	= 0;
		// divY is the number of cells per row. bonusTotalY must be nonzero. With 10 items and 2
		// rows, divY is 5, and any remainder items get no cell.
		int divY	= items.Count / bonusTotalY;
		particleFlag = false;

		//----- 連続ログインのカウント
		if (continueFlag == 1) {
			// Example: a saved count of 4 becomes 5 when is_renzoku is 1. Any other value resets
			// the streak to 1.
			SaveData.instance.data.continueLoginTotal++;
		} else {
			SaveData.instance.data.continueLoginTotal = 1;
		}
		continueDay = SaveData.instance.data.continueLoginTotal;

		//----- トータルログインのカウント
		SaveData.instance.data.totalLoginDay++;
		totalDay 	= SaveData.instance.data.totalLoginDay;

		if( MainManager.instance.GetLanguageIsJapanese(false) == true ) {
			continueLabel.text = continueText1Jp + continueDay + continueText2Jp;
			totalLabel.text = totalText1Jp + totalDay + totalText2Jp;
		
		} else
			{
			continueLabel.text = continueText1En + continueDay + continueText2En;
			totalLabel.text = totalText1En + totalDay + totalText2En;
		}
		for( int i=0;i<bonusTotalY;i++ )
		{
			for( int n=0;n<divY;n++ )
			{
				bonusList.Add(GameObject.Instantiate( bonusBase ) as LoginBonusBase);
				count	= n + i * divY;
				pos		= new Vector3();
				// Cells are centred on the template. With divY 5, column n=3 sits one offsetPos.x
				// right of the template, and row i increases downward.
				pos.x	= (float)( offsetPos.x * ( n - System.Math.Floor(divY   * 0.5f) ) ) + bonusBase.transform.localPosition.x;
				pos.y	= (float)( offsetPos.y * -(i - System.Math.Floor(bonusTotalY * 0.5f) ) ) + bonusBase.transform.localPosition.y;

				pos.z	= offsetPos.z;
				bonusList[count].transform.parent			= bonusBase.transform.parent;
				bonusList[count].transform.localScale		= bonusBase.transform.localScale;
				bonusList[count].transform.localRotation	= bonusBase.transform.localRotation;
				bonusList[count].transform.localPosition	= pos;
				bonusList[count].name						= "bonus_" + n + "_" + i;
				
				// Today's slot cycles through the items. With 10 items and totalDay 12, (12-1)%10
				// gives 1, so cell 0 shows as taken, cell 1 is today, and cells 2 and up are not
				// yet earned.
				if( count > ( ( totalDay - 1 ) % items.Count ) ) {
					//----- 未取得
					bonusList[count].filter.gameObject.SetActive( false );
					bonusList[count].check.gameObject.SetActive( false );
					GameObject.Destroy( bonusList[count].icon.gameObject.GetComponent<BreathMove>() );
				} else if ( count == ( ( totalDay - 1 ) % items.Count ) ) {
					//----- 今日取れる
					bonusList[count].filter.gameObject.SetActive( false );
					bonusList[count].check.gameObject.SetActive( true );
					bonusList[count].frame.spriteName			= "login_bonus_frame_2";
					pos											= bonusList[count].transform.localPosition;
					pos.z										= -100;
					bonusParticle.transform.localPosition		= pos;
					// Grants and saves the reward while the grid is being built, so calling
					// InitLoginBonus twice grants it twice.
					presentBonus( items[count] );

					if ( items[count] != Items.None )
						particleFlag = true;

				} else {
					//----- 取得済み
					bonusList[count].check.gameObject.SetActive( false );
					GameObject.Destroy( bonusList[count].icon.gameObject.GetComponent<BreathMove>() );
				}
				
				//---識別しやすいように枠ごと減らす
				if( count < items.Count ) {
					if( items[count] == Items.None ){
						bonusList[count].icon.gameObject.SetActive( false );
					} else {
						bonusList[count].icon.gameObject.SetActive( true );
						bonusList[count].icon.spriteName	= spriteItemNames[(int)items[count]];
						bonusList[count].icon.SetDimensions((int)spriteScls[(int)items[count]].x, (int)spriteScls[(int)items[count]].y);
					}
				}
			}
		}
		// The template stays hidden after cloning, so only the instantiated cells are visible.
		bonusBase.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// ログインボーナスを閉じる。
	/// </summary>
	private void close()
	{
		// Only closes the message window. FinishClose is the step that hides the panel and filter.
		messageWindow.Close();
	}
	
	private void FinishClose()
	{
		loginBonusPanel.SetActive( false );
		dispFilter.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// 対応する報酬を付与する。
	/// </summary>
	/// <param name="item">Item.</param>
	void presentBonus( Items item )
	{
		string name			= string.Empty;
		int itemNum			= 0;
		
		// Only the diamond cases set a message, so for other items the label is cleared to empty.
		// None falls through with no grant.
		switch( item )
		{
			//初期ラインナップ
			case Items.Continue:
				SaveData.instance.data.continuePoint++;
				break;
			case Items.Heart:
				SaveData.instance.data.chancePoint++;
				break;
			case Items.Diamond1:
				itemNum = 1;
				SaveData.instance.data.diamondPoint += itemNum;
				name = GetDiamondText(itemNum);
				break;
			case Items.Diamond2:
				itemNum = 2;
				SaveData.instance.data.diamondPoint += itemNum;
				name = GetDiamondText(itemNum);
				break;
			case Items.Recover:
				itemNum = 5;
				SaveData.instance.data.recovery += itemNum;
				break;
			case Items.Rivival:
				itemNum = 1;
				SaveData.instance.data.resurrection += itemNum;
				break;
			case Items.Coin1:
				itemNum = 500;
				SaveData.instance.data.coin += itemNum;
				break;
			case Items.Coin2:
				itemNum = 1000;
				SaveData.instance.data.coin += itemNum;
				break;
		}

		itemLabel.text	= name;
		// Saves after every grant, including None.
		SaveData.instance.Save();
	}
		
	private string GetDiamondText( int	itemNum )
	{
		return MainManager.instance.GetLanguageIsJapanese(false) ?  "Soulを" + itemNum + "個ゲットしました！" : "You got Soul x" + itemNum + "!";
	}
}
