/*
 * Holds the player's save state in one singleton Data object and moves it to and from two
 * key-value tables reached through oRMAccess: one of ints and one of strings. Their row ids are
 * the members of the two index enums. Awake registers the singleton and, once per process, fills
 * the Global device info and then loads the tables, so a stored device id replaces the one read
 * from the device. Game code changes instance.data directly, and Save writes every mapped field
 * back; pausing and quitting also save. Lock-stage progress, per-dialog flags in PlayerPrefs and
 * an underscore-joined item string that pairs with SetUserItems sit alongside.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.Basic.Data;

public class SaveData : MonoBehaviour {
	/// <summary>
	/// Each member's integer value is its row id in the int table. Load casts stored ids to this
	/// enum and Save writes with (int)i, so inserting or reordering members remaps every later row.
	/// Members with no case in Load and Save, such as hammerPoint, are neither read nor written
	/// here, and total is only a loop bound.
	/// </summary>
	public enum tbl_data_int_index
	{
		user_id,			//ユーザーID
		loginTotal,			//合計ログイン回数
		chancePoint,		//ハートポイント
		continuePoint,		//継続ポイント
		endressScore,		//エンドレスの最高スコア
		hammerPoint,		//ハンマーポイント
		rainbowPoint,		//虹ポイント
		continueLoginTotal,	//3匹モードの継続ログイン回数
		totalLoginDay,		//3匹モードの累計ログイン日数
		muteFlagBGM,		//消音フラグ
		notificationFlag,	//通知フラグ
		addchance,			//ライフの自動回復数
		diamondPoint,		//ダイヤの数
		slowPoint,			//スロータイマー
		bombPoint,			//ボムタイマー
		crossPoint,			//木箱を割る道具の数
		catCapacityCurrent,	//現時点での所持猫数
		level,				//ユーザーレベル
		playLockStage,		//解禁ステージ
		playLockTimer,		//あと何秒で解禁するか
		incentiveParam,		//tapjoy特典チェックパラメータ
		facebookFirstLogin, //facebook初回ログイン報酬
		continueLoginTotalCat,	//猫毎の継続ログイン日数
		totalLoginDayCat,		//猫毎の累計ログイン日数
		strokeAchieveId,	//撫でる実績ID 
		eatAchieveId,		//食べる実績ID 
		loginDayAchieveId,	//ログイン回数
		catNumAchieveId,	//所持猫数
		stageNumAchieveId,	//到達ステージ数
		stageClearAchieveId,	//ステージクリア回数
		stageGameOverAchieveId,	//ゲームオーバー回数
		itemUseAchieveId,	//アイテム使用回数
		levelAchieveId,		//プレイヤーレベル
		playTimeAchieveId,	//プレイ時間
		stageClearTotal,	//ステージクリア回数
		stageGameOverTotal,	//ゲームオーバー回数
		itemUseTotal,		//アイテム使用回数
		coin,				//コイン
		recovery,			//回復剤
		resurrection,		//復活コイン
		muteFlagSE,			//消音フラグ
		playLockTimerExp, //あと何秒で解禁するか exp
		playLockTimerCoin,//あと何秒で解禁するか coin
		countEasy,			//かんたんモードプレイ回数
		countNormal,		//ふつうモードプレイ回数
		countHard,			//むずかしいモードプレイ回数
		countUnit,			//獲得埋蔵数
		countExp,			//獲得exp
		countCoin,			//獲得coin
		tapJoyPoints, //獲得courage

		total				//総数
	}
	/// <summary>
	/// Row ids for the string table, tied to their positions the same way; numbers such as playTime
	/// and the logout tick count are kept here as text.
	/// </summary>
	public enum tbl_data_str_index
	{
		deviceId,			//デバイスID
		userName,			//ユーザー名
		playTime,			//プレイ時間
		addChanceTimer,		//ハートの時間回復タイマー時間
		logoutTime,			//ログアウト時間
		resisteredId,		//スコアランキングに登録したID

		total				//総数
	}

	public const string	plesentIconActive_key = "plesentIconActive";
	public const int chanceMax = 5;
	public const float addChanceTime = 300f; // = 5 * 60; // 5分
	public const int catCapacityMax = 8;
	/// <summary>
	/// AddPlayLockStage walks the lock stage through these: 35 becomes playLockStageSecond 60, then
	/// each unlock adds 15, giving 75, 90 and so on.
	/// </summary>
	public const int playLockStageStart = 35;
	public const int playLockStageSecond = 60;
	public const int playLockStageSpan = 15;
	public const int playLockStageSevere = 90;
	/// <summary>
	/// GetPlayLockStageUnlockStar returns one of these two, switching to the severe value once the
	/// stage count reaches playLockStageSevere.
	/// </summary>
	public const float playLockStageUnlockStar = 2.6999998f;
	public const float playLockStageUnlockStarSevere = 2.85f;
	public const float playLockTime = 43200f; //12時間
	public const float playLockTimeSevere = 172800f; //48時間
	/// <summary>
	/// Marks a lock timer as not running; fresh Data starts all three timers here and
	/// AddPlayLockStage resets playLockTimer to it.
	/// </summary>
	public const float InitLockTime = -1f;

	/// <summary>
	/// Time is 1, so the cast AddPlayLockStage sends gives 1 to 4.
	/// </summary>
	public enum PlayUnlockType {	Time = 1, Star, Ticket, Diamond }

	[SerializeField]
	private MainManager mainManager;

	public ORMAccess oRMAccess;
	public ORMAccessMst oRMAccessMst;

	/// <summary>
	/// Set by the first SaveData to wake. Many methods read instance.data while others read data,
	/// and these only agree on the singleton itself.
	/// </summary>
	public static SaveData instance;

	public bool levelMax;
	public bool playUnlockFlag;
	public bool playLockFlag;
	public bool playLockTimerStopFlag;

	/// <summary>
	/// Load builds a new one of these, so any field whose table row is missing keeps its
	/// initializer below, e.g. chancePoint 5, level 1, playLockStage 35 and all lock timers at
	/// InitLockTime.
	/// </summary>
	[System.Serializable]
	public class Data
	{
		public int user_id;
		public string deviceId;
		public string userName = string.Empty;
		public double playTime;
		public int loginTotal;
		public float addChanceTimer;
		public long logoutTime;
		/// <summary>
		/// Its Count drives the severe thresholds in GetPlayLockStageUnlockStar and
		/// GetPlayLockTime, and JoinNormalStageStars flattens it into one string.
		/// </summary>
		public List<int> stageStars = new List<int>();
		public int endressScore;
		public int continueLoginTotal;
		public int totalLoginDay;
		public bool muteFlagBGM;
		public bool notificationFlag;
		public int addChance;
		public int diamondPoint;
		public string resisteredId;
		public List<RankingManager.RankList.Rank> localScoreList = new List<RankingManager.RankList.Rank>();
		public int incentiveParam;
		public int facebookFirstLogin;
		public int stageClearTotal;
		public int stageGameOverTotal;
		public int coin;
		public int recovery;
		public int resurrection;
		public bool muteFlagSE;
		public int countEasy;
		public int countNormal;
		public int countHard;
		public int countUnit;
		public int countExp;
		public int countCoin;
		public int tapJoyPoints;

		public int chancePoint = 5;
		public int continuePoint = 1;
		public int level = 1;
		public int playLockStage = playLockStageStart;
		public float playLockTimer = InitLockTime;
		public float playLockTimerExp = InitLockTime;
		public float playLockTimerCoin = InitLockTime;
	}
	public Data data;

	[System.Serializable]
	public class StageStarsData
	{
		public List<int> difficult = new List<int>();

		public List<int> eventStage1 = new List<int>();
		public List<int> eventStage2 = new List<int>();
		public List<int> eventStage3 = new List<int>();
		public List<int> eventStage4 = new List<int>();
		public List<int> eventStage5 = new List<int>();

		public List<int> saturday_sunday = new List<int>();
		public List<int> monday = new List<int>();
		public List<int> tuesday = new List<int>();
		public List<int> wednesday = new List<int>();
		public List<int> thursday = new List<int>();
		public List<int> friday = new List<int>();
	}
	public StageStarsData stageStarsData;

	public List<Tbl_User_Item> tbl_user_catList = new List<Tbl_User_Item>();

	/// <summary>
	/// Prefix for per-dialog PlayerPrefs keys; the dialog index is appended, so index 3 uses
	/// dialog_ok_id_list_Key3.
	/// </summary>
	public static readonly string dialogOkIdListKey = "dialog_ok_id_list_Key";

	void Awake()
	{
		AwakeInstance();

		// initFlag is static, so the globals and the load run only for the first SaveData of the
		// process. InitGlobal must come first because Load then replaces Global.deviceId with a
		// stored non-empty id.
		if(initFlag) {
			InitGlobal();
			InitData();

			initFlag = false;
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Saves only when going to the background, not on resume.
	/// </summary>
	void OnApplicationPause(bool pause){
		if(pause){
			Save();
		}
	}
	
	void OnApplicationQuit(){
		Save();
	}

	/// <summary>
	/// A second SaveData removes only this component, not its GameObject, and instance stays on the
	/// first one.
	/// </summary>
	void AwakeInstance()
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(this);
		}
	}

	/// <summary>
	/// Count + 1 is the stage after those with stars. With playLockStageSevere at 90, Count 88
	/// gives 89 and the normal value, while Count 89 gives 90 and the severe one.
	/// </summary>
	public float GetPlayLockStageUnlockStar() {
		if(instance.data.stageStars.Count + 1 >= playLockStageSevere) {
			return playLockStageUnlockStarSevere;
		} else {
			return playLockStageUnlockStar;
		}
	}

	/// <summary>
	/// Uses the same threshold as GetPlayLockStageUnlockStar to pick the longer lock time from the
	/// same stage count.
	/// </summary>
	public float GetPlayLockTime() {
		if(instance.data.stageStars.Count + 1 >= playLockStageSevere) {
			return playLockTimeSevere;
		} else {
			return playLockTime;
		}
	}

	public void AddPlayLockStage(PlayUnlockType playUnlockType) {
		// Keeps the stage before the advance, so the report below carries the stage that was just
		// unlocked rather than the next one.
		int state01 = data.playLockStage;

		// From the first lock stage the next is playLockStageSecond; after that each step adds
		// playLockStageSpan, e.g. 35 to 60, then 60 to 75.
		if(data.playLockStage == playLockStageStart) {
			data.playLockStage = playLockStageSecond;
		} else {
			data.playLockStage += playLockStageSpan;
		}
		
		// Clears the lock, parks the timer at InitLockTime and raises playUnlockFlag. It then
		// saves, so the new stage is stored before the report is sent.
		instance.playLockFlag = false;
		instance.data.playLockTimer = InitLockTime;
		instance.playUnlockFlag = true;

		instance.Save();


		// Reports the unlock as key-value pairs: the device id, a fixed category, the old stage in
		// action_state01 and the unlock type number in action_state02. The local save above
		// happens before this is built and started.
		ObveZa.MonoBehaviour.WWW.Json.JsonOperation json = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create("https://203.0.113.10:8080/defense2web/rest/history/insertUserAction",
		                                                                                                            "device_id",
		                                                                                                            Global.deviceId,
		                                                                                                            "action_category",
		                                                                                                            "9",
		                                                                                                            "action_state01",
		                                                                                                            "" + state01,
		                                                                                                            "action_state02",
		                                                                                                            ((int)playUnlockType).ToString(),
		                                                                                                            "app_ver",
		                                                                                                            "2");
		
		json.Start();
	}

	void InitData()
	{
		Load();
	}

	void Load()
	{
		// Without a database manager Load leaves instance.data as it is, so the singleton keeps
		// its serialized or default values.
		if(oRMAccess == null || oRMAccess.dbManager == null) { return; }

		oRMAccess.DeleteData();

		Data data = new Data();

		// Only ids with a case below are copied, and others are skipped. Flags are stored
		// inverted: a stored 0 reads as true, matching Save writing 0 for true.
		List<Tbl_Data_Int> tbl_data_int = oRMAccess.GetDataInt();

		for( int i = 0; i < tbl_data_int.Count; i++ ) {
			switch((tbl_data_int_index)tbl_data_int[i].Id)
			{
				case tbl_data_int_index.user_id:		data.user_id						= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.loginTotal:		data.loginTotal						= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.chancePoint:	data.chancePoint					= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.continuePoint:	data.continuePoint					= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.endressScore:	data.endressScore					= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.continueLoginTotal:	data.continueLoginTotal 			= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.totalLoginDay:	data.totalLoginDay					= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.muteFlagBGM:	data.muteFlagBGM					= (tbl_data_int[i].Data == 0)?true:false;	break;
				case tbl_data_int_index.notificationFlag:	data.notificationFlag			= (tbl_data_int[i].Data == 0)?true:false;	break;
				case tbl_data_int_index.addchance:		data.addChance						= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.diamondPoint:	data.diamondPoint					= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.level:			data.level							= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.playLockStage:	data.playLockStage					= tbl_data_int[i].Data;		break;
				// The stored timer is a whole number of seconds, because Save truncates it with an
				// int cast.
				case tbl_data_int_index.playLockTimer:	data.playLockTimer					= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.incentiveParam :	data.incentiveParam					= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.facebookFirstLogin :	data.facebookFirstLogin			= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.stageClearTotal :	data.stageClearTotal			= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.stageGameOverTotal :	data.stageGameOverTotal			= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.coin :	data.coin			= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.recovery :	data.recovery			= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.resurrection :	data.resurrection			= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.muteFlagSE :	data.muteFlagSE					= (tbl_data_int[i].Data == 0)?true:false;	break;
				case tbl_data_int_index.playLockTimerExp : data.playLockTimerExp		= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.playLockTimerCoin : data.playLockTimerCoin		= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.countEasy :data.countEasy						= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.countNormal :data.countNormal					= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.countHard :data.countHard						= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.countUnit :data.countUnit						= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.countCoin :data.countCoin						= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.countExp :data.countExp							= tbl_data_int[i].Data;		break;
				case tbl_data_int_index.tapJoyPoints :data.tapJoyPoints					= tbl_data_int[i].Data;		break;
			}
		}

		// String rows hold numbers as text. playTime and addChanceTimer are parsed with the
		// invariant culture to match how Save formats them, while logoutTime is plain tick digits.
		// A malformed value makes Parse throw, and the rest of Load does not run.
		List<Tbl_Data_Str> tbl_data_str = oRMAccess.GetDataStr();

		for( int i = 0; i < tbl_data_str.Count; i++ ) {
			switch((tbl_data_str_index)tbl_data_str[i].Id)
			{
				case tbl_data_str_index.deviceId:			data.deviceId				= tbl_data_str[i].Data;		break;
				case tbl_data_str_index.userName:			data.userName				= tbl_data_str[i].Data;		break;
				case tbl_data_str_index.playTime:			data.playTime				= double.Parse(tbl_data_str[i].Data, System.Globalization.CultureInfo.InvariantCulture); 		break;
				case tbl_data_str_index.addChanceTimer:		data.addChanceTimer			= float.Parse(tbl_data_str[i].Data, System.Globalization.CultureInfo.InvariantCulture);	break;
				case tbl_data_str_index.logoutTime:			data.logoutTime				= long.Parse(tbl_data_str[i].Data);	break;
				case tbl_data_str_index.resisteredId:		data.resisteredId			= tbl_data_str[i].Data;	break;
			}
		}

		if(data != null) {
			// Replaces the whole Data object, so references held to the old one do not see the
			// loaded values.
			instance.data = data;
		}

		WorldManager.LoadStageData();
		WorldManager.InitDebugDevice();

		// A stored device id wins over the one InitGlobal read from the device; a null or empty
		// stored id leaves Global.deviceId as it was.
		if( instance.data.deviceId != null && instance.data.deviceId.Length > 0){
			Global.deviceId = instance.data.deviceId;
		}

		ShopManager.LoadArmsNewFlag();
		ShopManager.LoadUnitNewFlag();
	}

	/// <summary>
	/// Writes one stage result straight through oRMAccess without touching instance.data, and does
	/// nothing when there is no database.
	/// </summary>
	public void StageSave(int gameMode, int stage, int data) {
		if(oRMAccess != null && oRMAccess.dbManager != null) {
			oRMAccess.UpdateStage(gameMode, stage, data);
		}
	}

	/// <summary>
	/// Parameterless entry used by pause, quit, AddPlayLockStage and AddChancePoint.
	/// </summary>
	public void Save()
	{
		Save(true);
	}

	public void Save(bool commitFlag)
	{
		// Same guard as Load: without a database nothing is written and no error is raised.
		if(oRMAccess == null || oRMAccess.dbManager == null) { return; }
		
		// Walks every id up to total and writes those with a case. For example, muteFlagBGM true
		// is stored as 0 and false as 1.
		for( tbl_data_int_index i = 0; i < tbl_data_int_index.total; i++ ) {
			switch(i)
			{
				case tbl_data_int_index.user_id:		oRMAccess.UpdateDataInt((int)i, instance.data.user_id);		break;
				case tbl_data_int_index.loginTotal:		oRMAccess.UpdateDataInt((int)i, instance.data.loginTotal);	break;
				case tbl_data_int_index.chancePoint:	oRMAccess.UpdateDataInt((int)i, instance.data.chancePoint);	break;
				case tbl_data_int_index.continuePoint:	oRMAccess.UpdateDataInt((int)i, instance.data.continuePoint);	break;
				case tbl_data_int_index.endressScore:	oRMAccess.UpdateDataInt((int)i, instance.data.endressScore);	break;
				case tbl_data_int_index.continueLoginTotal: oRMAccess.UpdateDataInt((int)i, instance.data.continueLoginTotal);	break;
				case tbl_data_int_index.totalLoginDay:  oRMAccess.UpdateDataInt((int)i, instance.data.totalLoginDay);	break;
				case tbl_data_int_index.muteFlagBGM:		if(instance.data.muteFlagBGM) {	oRMAccess.UpdateDataInt((int)i, 0); } else { oRMAccess.UpdateDataInt((int)i, 1); }	break;
				case tbl_data_int_index.notificationFlag:	if(instance.data.notificationFlag) {	oRMAccess.UpdateDataInt((int)i, 0); } else { oRMAccess.UpdateDataInt((int)i, 1); }	break;
				case tbl_data_int_index.addchance:		oRMAccess.UpdateDataInt((int)i, instance.data.addChance);	break;
				case tbl_data_int_index.diamondPoint:	oRMAccess.UpdateDataInt((int)i, instance.data.diamondPoint);	break;
				case tbl_data_int_index.level:			oRMAccess.UpdateDataInt((int)i, instance.data.level);		break;
				case tbl_data_int_index.playLockStage:	oRMAccess.UpdateDataInt((int)i, instance.data.playLockStage);	break;
				// Float timers are cast to int, so 299.7 seconds is stored as 299.
				case tbl_data_int_index.playLockTimer:	oRMAccess.UpdateDataInt((int)i, (int)instance.data.playLockTimer);	break;
				case tbl_data_int_index.incentiveParam :oRMAccess.UpdateDataInt((int)i, instance.data.incentiveParam);	break;
				case tbl_data_int_index.facebookFirstLogin :oRMAccess.UpdateDataInt((int)i, instance.data.facebookFirstLogin);	break;
				case tbl_data_int_index.stageClearTotal :oRMAccess.UpdateDataInt((int)i, instance.data.stageClearTotal);	break;
				case tbl_data_int_index.stageGameOverTotal :oRMAccess.UpdateDataInt((int)i, instance.data.stageGameOverTotal);	break;
				case tbl_data_int_index.coin :oRMAccess.UpdateDataInt((int)i, instance.data.coin);	break;
				case tbl_data_int_index.recovery :oRMAccess.UpdateDataInt((int)i, instance.data.recovery);	break;
				case tbl_data_int_index.resurrection :oRMAccess.UpdateDataInt((int)i, instance.data.resurrection);	break;
				case tbl_data_int_index.muteFlagSE:		if(instance.data.muteFlagSE) {	oRMAccess.UpdateDataInt((int)i, 0); } else { oRMAccess.UpdateDataInt((int)i, 1); }	break;
				case tbl_data_int_index.playLockTimerCoin :oRMAccess.UpdateDataInt((int)i, (int)instance.data.playLockTimerCoin);	break;
				case tbl_data_int_index.playLockTimerExp :oRMAccess.UpdateDataInt((int)i, (int)instance.data.playLockTimerExp);	break;
				case tbl_data_int_index.countEasy :oRMAccess.UpdateDataInt((int)i, instance.data.countEasy);	break;
				case tbl_data_int_index.countNormal :oRMAccess.UpdateDataInt((int)i, instance.data.countNormal);	break;
				case tbl_data_int_index.countHard :oRMAccess.UpdateDataInt((int)i, instance.data.countHard);	break;
				case tbl_data_int_index.countUnit :oRMAccess.UpdateDataInt((int)i, instance.data.countUnit);	break;
				case tbl_data_int_index.countExp :oRMAccess.UpdateDataInt((int)i, instance.data.countExp);	break;
				case tbl_data_int_index.countCoin :oRMAccess.UpdateDataInt((int)i, instance.data.countCoin);	break;
				case tbl_data_int_index.tapJoyPoints :oRMAccess.UpdateDataInt((int)i, instance.data.tapJoyPoints);	break;
			}
		}

		for( tbl_data_str_index i = 0; i < tbl_data_str_index.total; i++ ) {
			switch(i)
			{
				case tbl_data_str_index.deviceId:		oRMAccess.UpdateDataStr((int)i, instance.data.deviceId);	break;
				case tbl_data_str_index.userName:		oRMAccess.UpdateDataStr((int)i, instance.data.userName);	break;
				case tbl_data_str_index.playTime:		oRMAccess.UpdateDataStr((int)i, instance.data.playTime.ToString(System.Globalization.CultureInfo.InvariantCulture));	break;
				case tbl_data_str_index.addChanceTimer:	oRMAccess.UpdateDataStr((int)i, instance.data.addChanceTimer.ToString(System.Globalization.CultureInfo.InvariantCulture));	break;
				// Stores the current local time in ticks rather than data.logoutTime, so each save
				// stamps the moment it ran.
				case tbl_data_str_index.logoutTime:		oRMAccess.UpdateDataStr((int)i, System.DateTime.Now.Ticks.ToString());		break;
				case tbl_data_str_index.resisteredId:	oRMAccess.UpdateDataStr((int)i, instance.data.resisteredId);	break;
			}
		}
	}

	public void Commit()
	{
		Serialize.Commit();
	}
	
	public void ScoreSave(int score) {
		oRMAccess.UpdateDataScore(score);
	}

	public List<Tbl_Score> GetScore() {
		return oRMAccess.GetDataScore();
	}

	/// <summary>
	/// Stores the flag as 1 or 0 under the prefix plus index.
	/// </summary>
	public void SaveDialogOkIdList(int index, bool flag) {
		if(!PlayerPrefs.HasKey(dialogOkIdListKey + index)){
			PlayerPrefs.SetInt(dialogOkIdListKey + index, 0);
		}
		
		PlayerPrefs.SetInt(dialogOkIdListKey + index, flag ? 1 : 0);
	}

	/// <summary>
	/// A missing key is created as 0 and reads back as false; any stored value of 1 or more reads
	/// as true.
	/// </summary>
	public bool GetDialogOkIdList(int index){
		if(!PlayerPrefs.HasKey(dialogOkIdListKey + index)){
			PlayerPrefs.SetInt(dialogOkIdListKey + index, 0);
		}
		
		return PlayerPrefs.GetInt(dialogOkIdListKey + index) >= 1 ? true : false;
	}

	/// <summary>
	/// Prefers the platform device id and falls back to UserData.MacAddress when it is null or
	/// empty. Load may later replace it with a saved id.
	/// </summary>
	void InitGlobal(){
		Global.mono = this;
		Global.deviceId = Cross.Android.UserData.DeviceId;
		
		if(string.IsNullOrEmpty(Global.deviceId)){
			Global.deviceId = Cross.Android.UserData.MacAddress;
		}

		Global.country = Cross.Android.UserData.CountryCode;
		Debug.Log("deviceId = " + Global.deviceId);
		Debug.Log("country = " + Global.country);
	}

	/// <summary>
	/// Does nothing before a SaveData has woken. The sum is not capped at chanceMax here, and every
	/// call saves at once.
	/// </summary>
	public static void AddChancePoint(int add)
	{
		if(instance == null) { return; }

		instance.data.chancePoint += add;
		instance.Save();
	}

	/// <summary>
	/// Index i sets the field at position i of JoinUserItems, so splitting that string on
	/// underscores and passing each part back restores the same fields. Index 7 sets playTime in
	/// whole seconds, and indexes outside 0 to 14 do nothing. Nothing is saved here.
	/// </summary>
	public void SetUserItems(int index, int itemNum) {

		switch (index) {
			case 0: instance.data.continuePoint = itemNum; break;
			case 1: instance.data.addChance = itemNum; break;
			case 2: instance.data.diamondPoint = itemNum; break;
			case 3: instance.data.playLockStage = itemNum; break;
			case 4: instance.data.incentiveParam = itemNum; break;
			case 5: instance.data.facebookFirstLogin = itemNum; break;
			case 6: instance.data.chancePoint = itemNum; break;
			case 7: instance.data.playTime = itemNum; break;
			case 8: instance.data.totalLoginDay = itemNum; break;
			case 9: instance.data.continueLoginTotal = itemNum; break;
			case 10: instance.data.stageClearTotal = itemNum; break;
			case 11: instance.data.stageGameOverTotal = itemNum; break;
			case 12: instance.data.coin = itemNum; break;
			case 13: instance.data.recovery = itemNum; break;
			case 14: instance.data.resurrection = itemNum; break;
		}
	}

	/// <summary>
	/// Appends each star count as its decimal digits with no separator, e.g. [3, 2, 1] gives 321;
	/// an empty list gives an empty string.
	/// </summary>
	public string JoinNormalStageStars() {

		string addStr = string.Empty;


		for(int i = 0, max = data.stageStars.Count; i < max; i++) {
			addStr += data.stageStars[i];
		}
		return addStr;
	}

	/// <summary>
	/// Joins fifteen values with underscores in the order SetUserItems indexes them, e.g.
	/// 1_0_0_35_... for fresh data. playTime is cut to whole seconds.
	/// </summary>
	public string JoinUserItems() {

		string addStr = string.Empty;

		addStr += data.continuePoint;

		addStr += "_" + data.addChance;

		addStr += "_" + data.diamondPoint;

		addStr += "_" + data.playLockStage;

		addStr += "_" + data.incentiveParam;

		addStr += "_" + data.facebookFirstLogin;

		addStr += "_" + data.chancePoint;

		addStr += "_" + (int)data.playTime;

		addStr += "_" + data.totalLoginDay;

		addStr += "_" + data.continueLoginTotal;

		addStr += "_" + data.stageClearTotal;

		addStr += "_" + data.stageGameOverTotal;

		addStr += "_" + data.coin;

		addStr += "_" + data.recovery;

		addStr += "_" + data.resurrection;


		return addStr;
	}

	/// <summary>
	/// Static, so it outlives scene changes and limits Awake's initialization to once per process.
	/// </summary>
	private static bool initFlag = true;
}
