/*
 * Acts as the single long-lived game controller. It plays music and sound effects, refills play
 * chances over real time, tracks play time and logins, and syncs user progress with a web service.
 * It also shows server-driven information dialogs, schedules Android local notifications and swaps
 * UI sprites between Japanese and English. Start runs the setup steps once, Update advances the
 * timers each frame, and OnApplicationPause saves on suspend and recalculates on resume. Most
 * state lives in SaveData.instance.data, and offline time is measured from the logoutTime ticks
 * that SaveUserLogin writes, so the suspend-side save must happen before the resume-side
 * recalculation.
 */
using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;
using System;
using System.Collections.Generic;

/**
* メインマネージャー.
*/
public class MainManager : MonoBehaviour
{
    #region PlayerPrefsKey

    /// <summary>
    /// PlayerPrefs key behind LoadUserStatusFirst; a stored 0, or no key at all, means the server
    /// copy of user status still has to be downloaded.
    /// </summary>
    private const string loadUserStatusJewel12Key = "LoadUserStatusJewel12Key";

    #endregion

    /// <summary>
    /// Read only during a forced reload: when true, stored user items are deleted along with stage
    /// records.
    /// </summary>
    public bool catFlag = true;
    public UnityEngine.AudioSource bgm;
    public List<UnityEngine.AudioSource> bgmList = new List<AudioSource>();
    public List<UnityEngine.AudioSource> soundList = new List<AudioSource>();
    public List<UnityEngine.AudioSource> playersoundList = new List<UnityEngine.AudioSource>();
    public List<UnityEngine.AudioSource> enemysoundList = new List<UnityEngine.AudioSource>();
    /// <summary>
    /// Set by ApplicationQuit so SaveUserStatusFinish ignores server replies that arrive while the
    /// app is closing.
    /// </summary>
    private bool appEnd;
    /// <summary>
    /// Records whether LoadUserStatusSuccess changed anything that needs SaveData.instance.Save.
    /// </summary>
    private bool save;
    /// <summary>
    /// Set by LoadDataForcing: the next status download wipes local stages (and items when catFlag
    /// is set) before applying server data, then sends the delete-flag notice.
    /// </summary>
    private bool overwrite;
    /** 広告リスト.*/
    public AdList adList;
    /** 広告遷移先URL.*/
    [HideInInspector]
    public string backButtonNeutralUrl;
    /** 対象リソースFlag管理.*/
    private IncentiveFlag incentiveFlag;
    /** 対象表示タイミングID.*/
    private int incentiveDispType;
    /** 表示経過時間.*/
    private float dialogOpenTimer = 0f;
    /** 対象表示タイミングのIndex.*/
    private int attributeIndex = 0;
    /// <summary>
    /// One flag per IncentiveParamsType value below Max, so each display timing requests its dialog
    /// at most once while this instance lives.
    /// </summary>
    private bool[] incentiveMessageEndFlags = new bool[4];
    private const long PlayNowTime = 259200000;	//3day
    private const long MorePlayNowTime = 604800000;	//7day


    /**
    * プレイ時間　（累積時間積算用）
    */
    public double playTimeTotal { get; private set; }

    /** ローカルメッセージ */
    private readonly Cross.Android.Notification.Parameter[] Parameters = new Cross.Android.Notification.Parameter[]
    {
        //日本語
        new Cross.Android.Notification.Parameter( 0 , "体力が全回復しました。" ,
            "ガーディアンファイト" , "体力が全回復しました。" , 0 )
            ,
        //英語
        new Cross.Android.Notification.Parameter( 0 , "Life was all recovered." ,
            "GUARDIAN FIGHT" , "Life was all recovered." , 0 )
    };

    /** 言語移行リスト.*/
    private string[,] spriteTable = new string[,]{
			//日本語
			{"logo_30_jp","tx_cat_food_jp", "tx_event_jp", "tx_ready_jp", "tx_setting_jp", "tx_shop_jp", "tx_unlock_jp", "tx_level_up_jp",
			 "tx_publish_jp", "tx_take_over_jp",  "tx_achieve_jp", "tx_goods_shop_jp", "tx_menu_jp"},
			//英語
			{"logo_30", "tx_cat_food", "tx_event", "tx_ready", "tx_setting", "tx_shop", "tx_unlock", "tx_level_up",
			 "tx_publish", "tx_take_over", "tx_achieve", "tx_goods_shop", "tx_menu"}};

    /** 言語移行ボタンリスト.*/
    private string[,] spriteButtonTable = new string[,]{
			//日本語
			{"achieve_jp","event_jp","event_explanation_jp","event_present_jp","event_ranking_jp","go_home_jp","go_out_jp","logo_1_jp","logo_2_jp","logo_3_jp","logo_4_jp",
			 "logo_13_jp","logo_14_jp","logo_15_jp","logo_20_jp","logo_24_jp","logo_28_jp","logo_29_jp","logo_32_jp","logo_33_jp","logo_34_jp",
			 "logo_36_jp","logo_37_jp","menu_jp","shop_jp","achieve_jp","goods_shop_jp"},
			//英語
			{"achieve","event","event_explanation","event_present","event_ranking","go_home","go_out","logo_1","logo_2","logo_3","logo_4",
			 "logo_13","logo_14","logo_15","logo_20","logo_24","logo_28","logo_29","logo_32","logo_33","logo_34",
			 "logo_36","logo_37","menu","shop","achieve","goods_shop"}};


    #region Bgm

    /// <summary>
    /// Values are indexes into bgmList, so the inspector list order must match.
    /// </summary>
    public enum BgmType
    {
        BgmMap = 0,
        BgmGame = 1,
        BgmClear = 2,
        BgmGameOver = 3,
    }

    #endregion

    #region Sound

    /// <summary>
    /// Values are indexes into soundList; a value with no assigned AudioSource at that index is
    /// ignored by the play methods.
    /// </summary>
    public enum SoundType
    {
        BookFlip = 0,
        BuyItem = 1,
        Dialog = 2,
        GameOver = 3,
        GetDiamond = 4,
        GetExp = 5,
        GetNewCat = 6,
        HeatSound = 7,
        LevelUp = 8,
        RestTouchBonus = 9,
        StageClear = 10,
        StageLockOpen = 11,
        StageOpen = 12,
        Star = 13,
        TouchSound = 14,
        Hassha = 15,
    }

    #endregion

    #region CatStatusType

    public enum CatStatusType
    {
        Name = 0,
        Stroke = 1,
        Eat = 2,
        Max = 3,
    }

    #endregion

    #region IncentiveParamsType

    /// <summary>
    /// Values index incentiveMessageEndFlags and are sent as disp_type; Max equals that array's
    /// length of 4.
    /// </summary>
    public enum IncentiveParamsType
    {
        TitleRate = 0,
        StageStartRate = 1,
        StageResultRate = 2,
        TitleVerCheck = 3,
        Max = 4,
    }

    #endregion

    #region IncentiveType

    /// <summary>
    /// Mapped to a reward in SetIncentive and sent as an int with each invite.
    /// </summary>
    private enum IncentiveType
    {
        DiamondPoint = 1,
    }

    #endregion

    #region Languae

    /** 日本語.*/
    public static readonly int languageJapanese = 0;
    /** 英語.*/
    public static readonly int languageEnglish = 1;
    /** PlayerPrefs_言語_キー*/
    public static readonly string settingLanguageKey = "Setting_Language_Key";
    /** PlayerPrefs_言語(ボタン用それ以外は翻訳されない)_キー*/
    public static readonly string settingButtonLanguageKey = "Setting_Language_Button_Key";

    #endregion

    /** ポップアップOKフラグを消す回数*/
    public static bool sendTimePlayUnlockFlag;
    /** information dialog */
    public MessageWindow informationDialog;
    /// <summary>
    /// Title, text and buttons of the information dialog, filled in per entry by
    /// LoadIncentiveFlagSuccess.
    /// </summary>
    public UILabel informationDialogTitle;
    public TouchMessage positiveMessage;
    public TouchMessage positiveMessageVerCheck;
    public GameObject informationDialogPositiveObject;
    public GameObject informationDialogNegativeObject;
    public UILabel informationDialogPositiveLabel;
    public UILabel informationDialogNegativeLabel;
    /// <summary>
    /// Button positions captured at start; they are restored before each dialog because a
    /// one-button layout moves the remaining button to x = 0.
    /// </summary>
    public Vector3 positivePos;
    public Vector3 negativePos;

    /// <summary>
    /// Popup shown by OpenTapJoyMessage and hidden by FinishTapJoyMessage.
    /// </summary>
    public GameObject tapJoyMessageObject;
    public MessageWindow tapJoyMessageWindow;
    public UILabel tapJoyMessageWindowTitle;

    /// <summary>
    /// Singleton set in Awake; the sound methods read lists through it, so they use the first
    /// instance's lists even when called on another object.
    /// </summary>
    public static MainManager instance{private set; get;}

    /** インスペクタ初期化.*/
    private void Awake() {
        // Done in Awake so the singleton is in place before any Start runs.
        InitInstance();
    }

    /**
	 * アプリケーション起動(シーン開始時)時に呼び出される.
	 */
    private void Start() {
        InitBGM();
        // Credits chances earned while the app was closed; it must run before anything reads
        // chancePoint.
        InitChancePoint();//ソウル回数（プレイ回数）
        InitPlayTime();
        
        // Either downloads progress (first run or forced reload) or uploads the local copy.
        InitUserStatus();
        
        InitAdvertisement();
        InitInformationDailog();
        // Requests the version-check dialog; if that entry is not shown, CheckLatestVersion chains
        // on to the title-rate dialog.
        OpenInformationDialog((int)IncentiveParamsType.TitleVerCheck);
        
        InitFirstLogin();

        // Counts this login and starts the session clock that SaveUserLogin later subtracts.
        InitUserLogin();
        // Uses the same logoutTime as InitChancePoint, so both timers reflect the same offline
        // span.
        InitStagePlayLockTimer();
        InitFacebook();
        InitNotification();//ローカル通知
    }

    /**
	 * フレーム開始前に呼び出される.
	 */
    private void Update() {
        // Each timer subtracts Time.deltaTime, so it stops while the app is suspended; offline
        // time is recovered separately from logoutTime.
        UpdatePlayTime();
        UpdateChancePoint();
        UpdateInformationDialog();
        UpdateStagePlayLockTimer();
    }

    /**
	 * フレーム開始後に呼び出される.
	 */
    private void LateUpdate() {
    }

    /**
	 * 物理挙動の開始前に呼び出される.
	 */
    private void FixedUpdate() {
    }

    /**
	 * ゲームオブジェクトが破棄された際に呼び出される.
	 */
    private void OnDestroy() {
    }

    /**
	 * インスタンスが可視化されたら呼び出される.
	 */
    private void OnEnable() {
    }

    /**
	 * インスタンスが不可視化されたら呼び出される.
	 */
    private void OnDisable() {
    }

    /**
	 * シーン読込後に呼び出される: 保存された言語にスプライトを合わせる.
	 */
    private void OnLevelWasLoaded(int level) {
        // Sprites in a newly loaded scene start with their authored names, so they are remapped to
        // the stored language after every load.
        AllSpriteTranslationInit();
    }

    /**
	 * アプリケーションが中断する時、開始する時
	 * @param pause
	 */
    private void OnApplicationPause(bool pause) {
        // Suspend: upload status, store session play time and logout ticks, then schedule the
        // recovery notification from the current chance count.
        if (pause) {
            SaveUserStatus(SaveUserStatusFinish, SaveUserStatusFailure);
            SaveUserLogin();
            SetNotification();
        }
        else {
            // Resume: reset the session clock so time already added to playTime is not counted
            // again, then credit chances earned while suspended and cancel the notifications set
            // at suspend.
            startTime = (int)Time.realtimeSinceStartup;
            InitPlayTime();
            InitChancePoint();//ソウル回数（プレイ回数）
            InitNotification();//ローカル通知
            TapjoyPlugin.GetTapPoints();
        }
    }

    /**
	 * ゲームがフォーカスを得た時、フォーカスを失った時.
	 * @param focus
	 */
    private void OnApplicationFocus(bool focus) {
    }

    /**
	 * アプリケーション終了時に呼び出される.
	 */
    private void OnApplicationQuit() {
    }

    /** インスタンス初期化.*/
    private void InitInstance() {
        // A second copy is deactivated first so it gets no Start or Update calls before Destroy
        // takes effect at the end of the frame.
        if (instance != null) {
            gameObject.SetActive(false);
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    /** BGM初期化.*/
    private void InitBGM() {
        SetBGM(BgmType.BgmMap);
    }

    /** 指定のBGM再生.*/
    public void SetBGM(BgmType bgmType) {
        int index = (int)bgmType;
        // Out-of-range or unassigned entries make the call a no-op.
        if (index >= instance.bgmList.Count || index < 0 || instance.bgmList[index] == null) {
            return;
        }

        //ボス戦のとき、同じシーンなのでBGMを切り替えないようにする
        if (bgm != instance.bgmList[index]) {
            // Requesting the track that is already current leaves it playing from its position
            // rather than restarting it.
            if (bgm != null) {
                bgm.Stop();
            }

            bgm = instance.bgmList[index];

            // When BGM is muted the track still becomes current but is not started.
            if (!SaveData.instance.data.muteFlagBGM) {
                bgm.Play();
            }
        }
    }

    /** 指定のSound再生.*/
    public void PlaySound(SoundType soundType) {
        int index = (int)soundType;
        // Invalid or unassigned indexes make the call a no-op.
        if (!CheckSoundExist(index)) return;

        // If don't mute, sound play
        if (!SaveData.instance.data.muteFlagSE) {
            instance.soundList[index].Play();
        }
    }

    /** 指定のSound再生(ディレイ付き).*/
    public void PlayDelaydSound(SoundType soundType, float pitch,float delay) {
        int index = (int)soundType;
        if (!CheckSoundExist(index))
            return;
        // If don't mute, sound play
        if (!SaveData.instance.data.muteFlagSE)
        {
            // The pitch stays on the shared AudioSource, so later PlaySound calls for the same
            // type keep it until it is changed again.
            instance.soundList[index].pitch = pitch;
            instance.soundList[index].PlayDelayed(delay);
        }
    }

    /** 指定のSound再生.*/
    public void PlaySound(SoundType soundType, bool checkIsPlay) {
        int index = (int)soundType;
        if (!CheckSoundExist(index)) return;

        // With checkIsPlay, a sound already playing is left alone instead of being restarted.
        if (checkIsPlay && instance.soundList[index].isPlaying) return;

        // If don't mute, sound play
        if (!SaveData.instance.data.muteFlagSE) {
            instance.soundList[index].Play();
        }
    }

    public void StopSound(SoundType soundType) {
        int index = (int)soundType;
        if (!CheckSoundExist(index)) return;

        // If don't mute, sound play
        if (!SaveData.instance.data.muteFlagSE) {
            instance.soundList[index].Stop();
        }
    }

    /** 指定のSound確認.*/
    private bool CheckSoundExist(int index) {
        return CheckSoundExist(instance.soundList, index);
    }

    /// <summary>
    /// Valid means 0 &lt;= index &lt; Count with a non-null entry; for example, index 15 on a
    /// 15-entry list returns false.
    /// </summary>
    private bool CheckSoundExist(List<AudioSource> list, int index) {
        if (index >= list.Count || index < 0 || list[index] == null) return false; // 無効値
        else return true;
    }

    /** 指定のプレイヤーサウンド再生.*/
    public void PlayBattlePlayerSound(int num) {
        // num is a raw list index with no enum behind it.
        if (!CheckSoundExist(instance.playersoundList, num)) return;

        // If don't mute, sound play
        if (!SaveData.instance.data.muteFlagSE) {
            instance.playersoundList[num].Play();
        }
    }

    /** 指定のエネミーサウンド再生.*/
    public void PlayBattleEnnemySound(int num) {
        if (!CheckSoundExist(instance.enemysoundList, num)) return;

        // If don't mute, sound play
        if (!SaveData.instance.data.muteFlagSE) {
            instance.enemysoundList[num].Play();
        }
    }

    /** アプリケーション終了.*/
	public void ApplicationQuit() {
		// The flag is set before saving so the asynchronous status reply is discarded.
		appEnd = true;
		SaveUserStatus();
		SaveUserLogin();
		SetNotification();
		Application.Quit();
	}
	
	/** ガーディアン回数初期化.*/
	private void InitChancePoint() {
		// Ticks are 100 ns units, so dividing by 10,000,000 gives whole offline seconds, which are
		// deducted from the countdown to the next chance.
		SaveData.instance.data.addChanceTimer -= (DateTime.Now.Ticks - SaveData.instance.data.logoutTime)/10000000;
		// Each time the countdown is below zero, one chance is added along with one more full
		// period. For example, with a 30 s countdown, 200 s offline and a 120 s period: -170 → -50
		// → 70, so two chances are added and 70 s remain. Reaching the cap instead resets the
		// countdown to a full period.
		while (SaveData.instance.data.addChanceTimer < 0) {
			// The cap is chanceMax plus the purchased addChance.
			if (SaveData.instance.data.chancePoint < SaveData.chanceMax + SaveData.instance.data.addChance) {
				SaveData.instance.data.chancePoint++;
                SaveData.instance.data.addChanceTimer += SaveData.addChanceTime;
			}
			else {
                SaveData.instance.data.addChanceTimer = SaveData.addChanceTime;
				break;
			}
		}
    }

	/** ガーディアン回数更新.*/
	private void UpdateChancePoint() {
		// Below the cap the countdown runs, and reaching zero adds one chance and restarts the
		// period. At the cap the timer is held full, so a new chance needs a whole period after
		// one is spent.
		if (SaveData.instance.data.chancePoint < SaveData.chanceMax + SaveData.instance.data.addChance) {
			SaveData.instance.data.addChanceTimer -= Time.deltaTime;
			
			if (SaveData.instance.data.addChanceTimer < 0) {
				SaveData.instance.data.chancePoint++;
                SaveData.instance.data.addChanceTimer = SaveData.addChanceTime;
			}
		}
		else {
            SaveData.instance.data.addChanceTimer = SaveData.addChanceTime;
		}
	}

    /** プレイ時間初期化.*/
    private void InitPlayTime() {
        // playTimeTotal restarts from the saved total on start and resume; it is separate from the
        // session seconds SaveUserLogin adds to playTime.
        playTimeTotal = SaveData.instance.data.playTime;
    }

    /** プレイ時間更新.*/
    private void UpdatePlayTime() {
        playTimeTotal += Time.deltaTime;
    }
    
    public bool LoadUserStatusFirst
    {
        get
        {
            // The default of 0 makes a missing key read as true; setting true stores 0 and false
            // stores 1.
            return 0 == PlayerPrefs.GetInt( loadUserStatusJewel12Key, 0 );
        }
        set
        {
            PlayerPrefs.SetInt( loadUserStatusJewel12Key, value ? 0 : 1 );
        }
    }

    /** ユーザーステータス初期化.*/
    public void InitUserStatus() {
        // Nothing is uploaded before the first successful download, because SaveUserStatus checks
        // this flag too.
        if (LoadUserStatusFirst)
        {
            LoadUserStatus();
        } else {
            SaveUserStatus();
        }
	}
	
	/**
	 * ユーザーステータスの読込.
	 */
	private void LoadUserStatus() {
        // Only a success callback is passed; if the download fails the flag stays true, and the
        // next start tries again.
        Service.LoadUserStatusJewel12(LoadUserStatusSuccess, null, null, Global.deviceId);
    }

    /**
	 * Stage読み込み成功.
	 * 
	 * @param jo 成功結果
	 */
    private void LoadUserStatusSuccess(JsonOperation jo) {
        UserStatusItems result = jo.GetJson<UserStatusItems>();

        // A reply with status false skips the merge but still falls through to InitData or
        // InitDeleteFlg below.
        if (result.status) {
            // An incomplete reply (eof false) or a missing database returns before InitData, so
            // LoadUserStatusFirst stays true and uploads stay blocked.
            if (!result.eof) {
                return;
            }
            if (SaveData.instance.oRMAccessMst == null ||
                SaveData.instance.oRMAccessMst.dbManager == null) {
                return;
            }

            save = false;
            // A forced reload wipes local stage records first, so server star counts replace local
            // ones rather than merging by maximum.
            if (overwrite) {
                SaveData.instance.oRMAccess.DeleteStage();
                if (catFlag) {
                    SaveData.instance.oRMAccess.DeleteUserItem();
                }
                SaveData.instance.data.stageStars.Clear();
                SaveData.instance.data.deviceId = string.Empty;
                save = true;
            }

            // userAchieve holds one digit per stage in order: "3102" gives stages 1–4 the star
            // counts 3, 1, 0 and 2. Local entries are only raised or appended, so progress never
            // drops. int.Parse throws on any non-digit character.
            if (!string.IsNullOrEmpty(result.userAchieve)) {
                int stars = 1;
                bool isSave = false;
                int worldMap = 0;
                for (int i = 0, max = result.userAchieve.Length; i < max; i++) {
                    stars = int.Parse(result.userAchieve[i].ToString());
                    isSave = false;
                    if (SaveData.instance.data.stageStars.Count < i + 1) {
                        SaveData.instance.data.stageStars.Add(stars);
                        isSave = true;
                    }
                    else if (SaveData.instance.data.stageStars[i] < stars) {
                        SaveData.instance.data.stageStars[i] = stars;
                        isSave = true;
                    }
                    //データベースへ保存
                    if (isSave) {
                        // Stage numbers are 1-based (i + 1) and are always stored under world map
                        // 0.
                        SaveData.instance.StageSave(worldMap, i+1, SaveData.instance.data.stageStars[i]);
                    }
                }
                save = true;
            }

            if (!string.IsNullOrEmpty(result.userItems)) {
                // Items arrive as underscore-separated counts by slot: "5_0_12" sets slots 0, 1
                // and 2 to 5, 0 and 12.
                string[] userItems = result.userItems.Split(new char[] { '_' });
                for (int i = 0, max = userItems.Length; i < max; i++) {
                    SaveData.instance.SetUserItems(i, int.Parse(userItems[i]));
                }
                save = true;
            }

            // ユニット設定
            if (result.unitList != null && result.unitList.Length >= 5) {
                SaveData.instance.oRMAccess.TruncateUnit();
                for (int i = 0; i < result.unitList.Length; i++) {
                    SaveData.instance.oRMAccess.InsertUnit(result.unitList[i].unitId, result.unitList[i].unitLevel, result.unitList[i].isdeck, result.unitList[i].armsId, result.unitList[i].unitExp);
                }
            }
            // アーム設定
            if (result.armsList != null && result.armsList.Length > 0) {
                SaveData.instance.oRMAccess.TruncateArms();
                for (int i = 0; i < result.armsList.Length; i++) {
                    SaveData.instance.oRMAccess.InsertArms(result.armsList[i].id, result.armsList[i].armsId, result.armsList[i].unitId);
                }
            }

            // Unit and arms rows are written to the database directly and do not set save.
            if (save) {
                SaveData.instance.Save();
            }
        }

        // After a forced reload the server delete flag is cleared first, and InitDeleteFlg then
        // runs InitData. Otherwise InitData marks the download done and uploads the merged data.
        if (overwrite) {
            overwrite = false;
            // 削除通知を送る
            InitDeleteFlg();
        }
        else {
            // データー取られたことがないので初期化
            InitData();
        }
    }
    
    private void InitData()
    {
    	// The flag must be cleared before saving, because SaveUserStatus sends nothing while it is
    	// true.
    	LoadUserStatusFirst = false;
    	SaveUserStatus();
    }
    
    private void InitDeleteFlg()
    {
        // InitData runs only on a successful reply; otherwise the flag stays set.
        Service.UpdateUserStatusDeleteFlg((JsonOperation jo) =>
        {
            InitData();
        }, null, null, Global.deviceId );
    }
    
    private void SaveUserStatus()
    {
        SaveUserStatus( SaveUserStatusFinish, SaveUserStatusFailure );
    }

	/**
	 * ユーザーステータスの登録.
	 * @param success
	 * @param failure
	 */
    public void SaveUserStatus(Action<JsonOperation> success, Action<JsonOperation> failure) {
        int stageTotal = WorldManager.getStageStarsNumAll();
        if (WorldManager.DebugUser) {
            stageTotal = 0;
        }
		
        // Uploads are blocked until the first download has finished, so a fresh install does not
        // replace server progress with empty data.
        if (!LoadUserStatusFirst) {
            Service.UpdateUserStatus(success,
													failure,
													null,
													"2",
													Global.deviceId,
													Global.country,
													SaveData.instance.data.userName,
													SaveData.instance.data.stageStars.Count,
													SaveData.instance.data.playTime,
													SaveData.instance.data.coin,
													SaveData.instance.data.diamondPoint,
													SaveData.instance.data.countEasy,
													SaveData.instance.data.countNormal,
													SaveData.instance.data.countHard,
													SaveData.instance.data.countUnit,
													SaveData.instance.data.countCoin,
													SaveData.instance.data.countExp,
													SaveData.instance.JoinNormalStageStars(),
													SaveData.instance.JoinUserItems());
        }
    }

    /**
	 * ユーザーステータス登録成功
	 * @param jo
	 */
    public void SaveUserStatusFinish(JsonOperation jo) {
        // Replies that arrive after ApplicationQuit has begun are dropped.
        if (appEnd) {
            return;
        }
        UserStatus result = jo.GetJson<UserStatus>();
        if (result != null) {
			// On a device with no stored id, the first reply's ids are adopted.
			if (string.IsNullOrEmpty(SaveData.instance.data.deviceId)) {
		        SaveUserData(result);
			}
			// delete_flg 1 asks for a reset: the ids are stored, then LoadDataForcing replaces
			// local progress with the server copy.
			if (result.delete_flg == 1) {
				// リセットが選択された場合
				SaveUserData(result);
				LoadDataForcing();
			}
        }
    }

    /// <summary>
    /// Global.deviceId is updated too, so later requests use the server-assigned id.
    /// </summary>
    private void SaveUserData(UserStatus userStatus) {
        SaveData.instance.data.user_id = userStatus.user_id;
		SaveData.instance.data.deviceId = userStatus.deviceId;
		SaveData.instance.data.resisteredId = userStatus.resistered_id;
		Global.deviceId = SaveData.instance.data.deviceId;
        SaveData.instance.Save();
    }

    /// <summary>
    /// Both flags are set before LoadUserStatus so the reply wipes and replaces local data; any
    /// scene other than Title or Start is left for Title.
    /// </summary>
    public void LoadDataForcing() {
        LoadUserStatusFirst = true;
        overwrite = true;
        LoadUserStatus();
        if (Application.loadedLevelName != "Title" && Application.loadedLevelName != "Start") {
            SceneManager2.instance.Load("Title");
        }
    }

	/**
	 * ユーザーステータス登録失敗
	 * @param jo
	 */
    public void SaveUserStatusFailure(JsonOperation jo) {
    }

	/**
	 * ユーザーステータス登録成功
	 * @param jo
	 */
    private void SaveCatStatusFinish(JsonOperation jo) {
    }

	/**
	 * ユーザーステータス登録失敗
	 * @param jo
	 */
    private void SaveCatStatusFailure(JsonOperation jo) {
    }

    /** 広告フラグ初期化.*/
    private void InitAdvertisement() {
        // Requests the ad list for this device and country; the reply arrives asynchronously, and
        // a failure is ignored.
        JsonOperation jo = JsonManager.Create("https://203.0.113.1:8080/defense2web/rest/user/loadAdStatus",
												LoadAdvertisementFlagSuccess,
												LoadAdvertisementFlagFailure,
												null,
												new string[] { 
													"device_id", Global.deviceId, 
													"country_code", Global.country 
												});
		jo.Start();
    }

	/**
	 * 広告フラグ取得成功
	 * @param jo
	 */
	private void LoadAdvertisementFlagSuccess(JsonOperation jo) {
		adList = jo.GetJson<AdList>();
		// The ad with id 4 supplies its string02 as TitleManager.moreUrl; without that ad the URL
		// keeps its previous value.
		AdList.Ad ad = GetAdFlag(4);
		if (ad != null) {
			TitleManager.moreUrl = ad.string02;
		}
	}

	/**
	 * 広告データ取得
	 * @param id
	 * @return
	 */
	public AdList.Ad GetAdFlag(int id) {
		// Linear search that returns the first entry with the id, or null before the list loads or
		// when nothing matches.
		if (adList != null) {
			for (int i = 0; i < adList.adList.Length; i++) {
				if (adList.adList[i].id == id) {
					return adList.adList[i];
				}
			}
		}
		return null;
	}

	/**
	 * 広告フラグ取得失敗
	 * @param jo
	 */
	private void LoadAdvertisementFlagFailure(JsonOperation jo) {
	}

	/** AndroidBackButton */
	private void AndroidBackButtonNeutral() {
		Application.OpenURL(backButtonNeutralUrl);
	}

    /** 初回ログイン処理（体力切れフラグ解除）.*/
    private void InitFirstLogin() {
		// Clears the out-of-life flag at every start.
		NoLifeWindow.NoLifeFlag = false;
    }
    
    /** 起動した際の秒数.*/
    public int startTime { get; private set; }

    /** ユーザーログイン処理（時間計測とログイン回数アップ）.*/
	private void InitUserLogin() {
		// loginTotal drives the interval check in LoadIncentiveFlagSuccess.
		SaveData.instance.data.loginTotal++;
        startTime = (int)Time.realtimeSinceStartup;
    }

    /** ユーザーログアウト処理（時間計測取得とログイン時間を格納）.*/
	private void SaveUserLogin() {
        // Adds only this session's whole seconds: with startTime 40 and realtimeSinceStartup
        // 340.7, it adds 300.
        SaveData.instance.data.playTime += (int)Time.realtimeSinceStartup - startTime;
        // Read back by InitChancePoint and InitStagePlayLockTimer to work out offline seconds.
        SaveData.instance.data.logoutTime = DateTime.Now.Ticks;
		SaveData.instance.Save();

        // The same session length is also reported to the login-history endpoint.
        JsonOperation jo = JsonManager.Create("https://203.0.113.1:8080/defense2web/rest/history/insertUserLogin",
												SaveUserLoginSuccess,
												SaveUserLoginFailure,
												null,
                                                new string[] {
													"device_id", Global.deviceId, 
													"total_playtime", ((int)Time.realtimeSinceStartup - startTime).ToString(), 
													"app_ver", "2" 
												});
		jo.Start();
    }

    /**
	 * ユーザーログイン記録成功
	 * @param jo
	 */
    private void SaveUserLoginSuccess(JsonOperation jo) {
    }

    /**
	 * ユーザーログイン記録失敗
	 * @param jo
	 */
    private void SaveUserLoginFailure(JsonOperation jo) {
    }

    /** インフォメーションダイアログ初期化.*/
    private void InitInformationDailog() {
        // Must run before any dialog is built, since LoadIncentiveFlagSuccess restores these
        // positions each time.
        positivePos = informationDialogPositiveObject.transform.localPosition;
        negativePos = informationDialogNegativeObject.transform.localPosition;
    }

    public void OpenInformationDialog(int dispType) {
		Debug.Log("OpenInformationDialog");
        // The timing is marked before the request, so a second call for it sends nothing even if
        // the first request failed. A dispType outside 0–3 throws.
        if (incentiveMessageEndFlags[dispType]) {
			return;
		}
		incentiveMessageEndFlags[dispType] = true;
        incentiveDispType = dispType;

        JsonOperation jo = JsonManager.Create("https://203.0.113.1:8080/defense2web/rest/user/loadIncentiveFlgResource",
												LoadIncentiveFlagSuccess,
												LoadIncentiveFlagFailure,
												null,
												new string[] { 
													"device_id", Global.deviceId, 
													"country_code", Global.country.ToLower(),
													"disp_type", incentiveDispType.ToString()
												});
        jo.Start();
    }

    /** インフォメーションダイアログ更新.*/
    private void UpdateInformationDialog() {
        // open information's dialog if you should.
        if (dialogOpenTimer > 0f) {
            // Counts down a delay and opens the dialog on the frame it reaches zero; at zero or
            // below the timer does nothing.
            dialogOpenTimer -= Time.deltaTime;
            if (dialogOpenTimer <= 0f) {
                informationDialog.Open();
            }
        }

    }

    /**
	 * 対象Flag情報取得成功
	 * @param jo
	 */
    private void LoadIncentiveFlagSuccess(JsonOperation jo) {
		Debug.Log("LoadIncentiveFlagSuccess");
        incentiveFlag = jo.GetJson<IncentiveFlag>();
		// A missing or empty list shows nothing, and unlike the later exits it does not chain to
		// the rate dialog.
		if (incentiveFlag == null || incentiveFlag.incentive_list == null || incentiveFlag.incentive_list.Length <= 0) {
			return;
		}
		// Only the first entry with activeFlg 1 is used; attributeIndex also tells
		// InformationDialogPositive which entry was shown.
		attributeIndex = -1;
		for (int i = 0; i < incentiveFlag.incentive_list.Length; i++) {
			if (incentiveFlag.incentive_list[i].activeFlg == 1) {
				attributeIndex = i;
				break;
			}
		}
		if (attributeIndex == -1) {
			return;
		}
		IncentiveFlag.Attribute info = incentiveFlag.incentive_list[attributeIndex];
		
		bool verCheck = (info.dispType == (int)IncentiveParamsType.TitleVerCheck);

		// インターバル数確認
		if (info.intervalVolume > 0 && (SaveData.instance.data.loginTotal % info.intervalVolume) != 0) {
			CheckLatestVersion(verCheck);
			return;
		}

		// 一回のみのものは、確認済みなら表示しない
		if (info.isOneTimeOnly == -1
			&& SaveData.instance.GetDialogOkIdList(info.id)) {
			CheckLatestVersion(verCheck);
			return;
		}

		if (!verCheck) {
			// dialogを表示するパラメータを絞る
			int dialogParam = SaveData.instance.data.incentiveParam;
			int indexByte = info.id - 1;
			int addValue = 1;
			if (info.isOneTimeOnly == -1 && indexByte >= 0) {
				for (int i = 0; i < indexByte; i++) {
					addValue *= 10;
				}

				// dialogを表示すか？判定
				if (dialogParam >= addValue) {
					dialogParam = dialogParam / addValue;
					if (dialogParam % 10 == 1) {
						CheckLatestVersion(verCheck);
						return;
					}
				}
			}
		}

		if (verCheck) {
			// A version-check entry shows only when intervalType is above 8, and then only the
			// version-check OK handler is enabled.
			if (info.intervalType <= 8) {
				CheckLatestVersion(verCheck);
				return;
			}
			positiveMessage.onClickFlag = false;
			positiveMessageVerCheck.onClickFlag = true;
		}
		else {
			// Other entries need more stage records than intervalType: a value of 5 needs at least
			// 6.
			if (info.intervalType >= SaveData.instance.data.stageStars.Count) {
				CheckLatestVersion(verCheck);
				return;
			}
			positiveMessage.onClickFlag = true;
			positiveMessageVerCheck.onClickFlag = false;
		}
		
        informationDialogTitle.text = info.title;
        informationDialog.text = info.message;

        // Both buttons are reset to their saved positions and shown, then hidden or centred for
        // this entry.
        informationDialogPositiveObject.transform.localPosition = positivePos;
        informationDialogNegativeObject.transform.localPosition = negativePos;
        informationDialogPositiveObject.SetActive(true);
        informationDialogNegativeObject.SetActive(true);

		// textCode 2 or missing OK text hides OK and centres Cancel at x = 0; textCode 1 or
		// missing NG text does the reverse.
		if (string.IsNullOrEmpty(info.textOk) || info.textCode == 2) {
			informationDialogPositiveObject.SetActive(false);
			Vector3 pos = informationDialogNegativeObject.transform.localPosition;
			pos.x = 0;
			informationDialogNegativeObject.transform.localPosition = pos;
        }
        else {
            informationDialogPositiveLabel.text = info.textOk;
        }
		
		if (string.IsNullOrEmpty(info.textNg) || info.textCode == 1) {
			informationDialogNegativeObject.SetActive(false);
			Vector3 pos = informationDialogPositiveObject.transform.localPosition;
			pos.x = 0;
			informationDialogPositiveObject.transform.localPosition = pos;
        }
        else {
            informationDialogNegativeLabel.text = info.textNg;
        }
		
		// The dialog opens only if at least one button remains visible.
		if ((!string.IsNullOrEmpty(info.textOk) && info.textCode != 2) 
			|| (!string.IsNullOrEmpty(info.textNg) && info.textCode != 1)) {
        	// open information's dialog.
        	informationDialog.Open();
		}

    }

    /**
	 * 対象Flag情報取得失敗
	 * @param jo
	 */
    void LoadIncentiveFlagFailure(JsonOperation jo) {
		Debug.Log("LoadIncentiveFlagFailure");
		jo.DebugLog();
    }
	
	private void CheckLatestVersion(bool verCheck)
	{
		// Only a skipped version-check entry moves on to request the title-rate dialog, whose own
		// flag stops it from being requested twice.
		if (!verCheck) {
			return;
		}

		OpenInformationDialog((int)IncentiveParamsType.TitleRate);
	}
	
	/** Yesボタンを押した.*/
    private void InformationDialogPositive() {
		// Relies on incentiveFlag and attributeIndex from the last successful load, which describe
		// the dialog most recently shown.
		IncentiveFlag.Attribute info = incentiveFlag.incentive_list[attributeIndex];
		// OKした情報を端末に格納
		if (info.isOneTimeOnly == -1) {
			SaveData.instance.SaveDialogOkIdList(info.id, true);
		}
		// Sets this id's decimal digit to 1 if it is 0. For id 2 with param 100: 100 / 10 = 10,
		// the digit is 0, so 10 is added, giving 110. A param below the place value, such as 5 for
		// id 2, means the digit is 0, so 10 is added to give 15.
		int dialogParam = SaveData.instance.data.incentiveParam;
		int indexByte = info.id - 1;
		int addValue = 1;
		if (indexByte >= 0) {
			for (int i = 0; i < indexByte; i++) {
				addValue *= 10;
			}
			// まだ見たことがないやつなら足しちゃってok
			if (dialogParam >= addValue) {
				dialogParam = dialogParam / addValue;
				if (dialogParam % 10 == 0) {
					SaveData.instance.data.incentiveParam += addValue;
				}
			}
			else {
				SaveData.instance.data.incentiveParam += addValue;
			}
		}

		// インセンティブを格納
		switch(info.incentiveType)
		{
			case 1: SaveData.instance.data.continuePoint += info.incentiveVolume; break;
			case 2: SaveData.instance.data.chancePoint += info.incentiveVolume; break;
			case 3: SaveData.instance.data.chancePoint += info.incentiveVolume; break;
			case 21: SaveData.instance.data.diamondPoint += info.incentiveVolume; break;
		}

        // The entry's URL is opened after the reward, whatever the type.
        Application.OpenURL(info.url);
    }

    /** Laterボタンを押した.*/
    private void InformationDialogNeutral() {
	}
	
	/** Cancelボタンを押した.*/
	private void InformationDialogNegative() {
	}

    /** プッシュ登録　設定　ローカル通知.*/
    private void SetNotification() {
        if (Parameters == null && Parameters.Length <= 0) {
            return;
        }

        // Index 0 is Japanese and index 1 English, chosen by the non-button language setting.
        Cross.Android.Notification.Parameter parameters = Parameters[0];

        if (!instance.GetLanguageIsJapanese(false) && Parameters.Length >= 1) {
            parameters = Parameters[1];
        }

        // Scheduled only while notificationFlag is false and chances are below the cap.
        if (parameters != null && !SaveData.instance.data.notificationFlag) {
            if (SaveData.instance.data.chancePoint < SaveData.chanceMax + SaveData.instance.data.addChance) {
                // Delay in ms until the pool is full: (cap - chances - 1) full periods plus the
                // current countdown. With cap 5, 2 chances, a 300 s period and a 120 s countdown:
                // (5-2-1)*300+120 = 720 s, giving 720000 ms.
                long timer = (long)((SaveData.chanceMax + SaveData.instance.data.addChance - SaveData.instance.data.chancePoint - 1) * SaveData.addChanceTime + SaveData.instance.data.addChanceTimer) * 1000;
                Cross.Android.Notification.SetNotificationSchedule(parameters.id, parameters.ticker, parameters.title,
                    parameters.text, timer);
            }
        }

        // Further pairs at indexes 2–3 and 4–5 are scheduled with their own when and time, but
        // only when the array has that many entries.
        if (Parameters.Length <= 2) {
            return;
        }

        parameters = Parameters[2];
        if (!instance.GetLanguageIsJapanese(false) && Parameters.Length >= 3) {
            parameters = Parameters[3];
        }

        if (parameters != null && !SaveData.instance.data.notificationFlag) {
            Cross.Android.Notification.SetNotificationSchedule(parameters.id, parameters.ticker, parameters.title,
                parameters.text, parameters.when, parameters.time);
        }

        if (Parameters.Length <= 4) {
            return;
        }

        parameters = Parameters[4];
        if (!instance.GetLanguageIsJapanese(false) && Parameters.Length >= 5) {
            parameters = Parameters[5];
        }

        if (parameters != null && !SaveData.instance.data.notificationFlag) {
            Cross.Android.Notification.SetNotificationSchedule(parameters.id, parameters.ticker, parameters.title,
                parameters.text, parameters.when, parameters.time);
        }
    }
	
	/**
	 * 通知の初期化処理
	 */
	private void InitNotification(){
		// 通知の初期化処理
        Cross.Android.Notification.CancelNotificationAll();

		// Alarmによる起動スケジュールを解除する
		for (int i = 0, max = Parameters.Length; i < max; i++) {
			// Cancels schedule ids 0 through Parameters.Length - 1.
			Cross.Android.Notification.CancelNotificationSchedule(i);
		}
	}

    /** Twitter起動.*/
	private void OpenTwitter() {
	}

    /** 言語初期化.*/
    private void InitPlayerPrefs() {
        //Player保存値があるか
        if (!PlayerPrefs.HasKey(settingLanguageKey)) {
            //ないとき、現在の言語を見て初期化
            if (Global.country == "JP") {
                // Runs only when the key is absent: country "JP" gives Japanese and any other
                // gives English, and an existing choice is never overwritten.
                PlayerPrefs.SetInt(settingLanguageKey, MainManager.languageJapanese);
            } else {
                PlayerPrefs.SetInt(settingLanguageKey, MainManager.languageEnglish);
            }
        }
        //Playerボタン保存値があるか
        if (!PlayerPrefs.HasKey(settingButtonLanguageKey)) {
            //ないとき、現在の言語を見て初期化
            if (Global.country == "JP") {
                PlayerPrefs.SetInt(settingButtonLanguageKey, MainManager.languageJapanese);
            } else {
                PlayerPrefs.SetInt(settingButtonLanguageKey, MainManager.languageEnglish);
            }
        }
    }

    /** 全スプライト言語移行.*/
	public void AllSpriteTranslationInit() {

        //PlayerPrefs初期化
        InitPlayerPrefs();

		//通常
		if (PlayerPrefs.GetInt(settingLanguageKey) == languageJapanese) {
			// Text sprites and button sprites are translated separately by their own keys, so
			// buttons can use a different language from the rest.
			AllSpriteTranslationJapanese(false);
		}else{
			AllSpriteTranslationEnglish(false);
		}

		//ボタン
		if (PlayerPrefs.GetInt(settingButtonLanguageKey) == languageJapanese) {
			AllSpriteTranslationJapanese(true);
		}else{
			AllSpriteTranslationEnglish(true);
		}
	}
	/**
	 * 全スプライト日本語に変換
	 * buttonFlag...true = ボタンスプライトのみ変化
	 */
	public void AllSpriteTranslationJapanese(bool buttonFlag) {

        //PlayerPrefs初期化
        InitPlayerPrefs();

		//変換
        CheckAndChangeSpriteTable(languageJapanese, buttonFlag);
	}
	/**
	 * 全スプライト英語に変換
	 * buttonFlag...true = ボタンスプライトのみ変化
	 */
	public void AllSpriteTranslationEnglish(bool buttonFlag) {

        //PlayerPrefs確認
        InitPlayerPrefs();

		//変換
        CheckAndChangeSpriteTable(languageEnglish, buttonFlag);
	}
	
	/** 全スプライト変換および取得.*/
	private void CheckAndChangeSpriteTable(int language, bool buttonFlag) {
		// FindObjectsOfTypeAll also returns inactive sprites, so hidden UI is converted too.
		UISprite[] allSpriteList = Resources.FindObjectsOfTypeAll(typeof(UISprite)) as UISprite[];
		
		//ボタンだけ変形する場合
		if (buttonFlag) {
			ChangeSprite(allSpriteList, spriteButtonTable, language);
		}
		//全変形
		else {
			ChangeSprite(allSpriteList, spriteTable, language);
		}
	}

	/** スプライト入れ替え.*/
	private void ChangeSprite(UISprite[] spriteList, string[,] table, int language) {
		// i is the row of the other language. Each sprite whose name matches a column in that row
		// takes the same column from the target row, so "tx_shop" becomes "tx_shop_jp" for
		// Japanese. Names found in neither row are left as they are.
		int i;
		if (language == 0) {
			i = 1;
		}else{
			i = 0;
		}
		
		for (int j = 0; j < spriteList.Length; j++) {
			for (int c = 0; c < table.GetLength(1); c++) {
				if (spriteList[j].spriteName == table[i, c]) {
					spriteList[j].spriteName = table[language, c];
					// The first match per sprite wins; "achieve" appears twice in the button table
					// with the same pair, so either match gives the same name.
					break;
				}
			}
		}
	}

    /** 日本語か確認.*/
    public bool GetLanguageIsJapanese(bool buttonCheckFlag) {
		if (buttonCheckFlag) {
            // GetInt returns 0 when the key is missing, which equals languageJapanese, so an unset
            // key reads as Japanese.
            return (PlayerPrefs.GetInt(settingButtonLanguageKey) == languageJapanese) ? true : false;
		}else{
            return (PlayerPrefs.GetInt(settingLanguageKey) == languageJapanese) ? true : false;
		}
	}
	
	/** Facebookボタン文字取得.*/
	public string GetFacebookButtonLabel() {
		return GetLanguageIsJapanese(false)
			? "友達招待"
			: "Invitation";
	}

	/** ツイートボタン文字取得.*/
	public string GetTweetButtonLabel() {
		return GetLanguageIsJapanese(false)
			? "つぶやく"
			: "Tweet";
	}

    /** facebook.*/
    private void InitFacebook() {
        Cross.FacebookAppRequestButton.CallbackUniqueRegister(CallbackFacebook);
    }

    /** Facebookコールバック*/
    private void CallbackFacebook(FBResult result) {
        List<string> ids = Cross.FacebookManager.AppDailyUniqueValidRequestUser(result);
        // Nothing is granted when no valid recipients come back.
        if (ObveZa.Basic.Collection.IsNullOrEmpty(ids)) return;

        IncentiveType type = IncentiveType.DiamondPoint;

        // Each non-empty id sends one invite record and grants one diamond point, saving each
        // time, so three ids give three diamonds.
        for (int i = 0, max = ids.Count; i < max; i++) {
            if (string.IsNullOrEmpty(ids[i])) continue;

            Cross.FacebookService.Invite(Cross.FacebookManager.DeviceId, FB.UserId, (int)type, ids[i],
                null, null, null);
            SetIncentive(type);
        }
    }

    /** プレイヤー情報更新*/
    private void SetIncentive(IncentiveType type) {
        // DiamondPoint is the only type and adds 1.
        switch (type) {
            case IncentiveType.DiamondPoint:
                SaveData.instance.data.diamondPoint += 1;
                break;
        }
        SaveData.instance.Save();
    }

    /** ステージプレイ禁止初期化.*/
    private void InitStagePlayLockTimer() {
        // Offline seconds (ticks / 10,000,000) are subtracted from each running lock. A lock that
        // would end while offline is left at 1 s rather than 0, so Update zeroes it on a later
        // frame; locks already at 0 are untouched.
        if (SaveData.instance.data.playLockTimer > 0f) {
            SaveData.instance.data.playLockTimer -= (DateTime.Now.Ticks - SaveData.instance.data.logoutTime) / 10000000;
            if (SaveData.instance.data.playLockTimer <= 0f) {
                SaveData.instance.data.playLockTimer = 1f;
            }
        }

        if (SaveData.instance.data.playLockTimerCoin > 0f) {
            SaveData.instance.data.playLockTimerCoin -= (DateTime.Now.Ticks - SaveData.instance.data.logoutTime) / 10000000;
            if (SaveData.instance.data.playLockTimerCoin <= 0f) {
                SaveData.instance.data.playLockTimerCoin = 1f;
            }
        }

        if (SaveData.instance.data.playLockTimerExp > 0f) {
            SaveData.instance.data.playLockTimerExp -= (DateTime.Now.Ticks - SaveData.instance.data.logoutTime) / 10000000;
            if (SaveData.instance.data.playLockTimerExp <= 0f) {
                SaveData.instance.data.playLockTimerExp = 1f;
            }
        }
    }

    /** ステージプレイ禁止更新.*/
    private void UpdateStagePlayLockTimer() {
        // While the stop flag is set, all three locks are frozen.
        if (SaveData.instance.playLockTimerStopFlag) {
            return;
        }

        // Each lock counts down only while positive and is clamped at 0.
        if (SaveData.instance.data.playLockTimer > 0f) {
            SaveData.instance.data.playLockTimer -= Time.deltaTime;
            if (SaveData.instance.data.playLockTimer <= 0f) {
                SaveData.instance.data.playLockTimer = 0f;
            }
        }

        if (SaveData.instance.data.playLockTimerCoin > 0f) {
            SaveData.instance.data.playLockTimerCoin -= Time.deltaTime;
            if (SaveData.instance.data.playLockTimerCoin <= 0f) {
                SaveData.instance.data.playLockTimerCoin = 0f;
            }
        }

        if (SaveData.instance.data.playLockTimerExp > 0f) {
            SaveData.instance.data.playLockTimerExp -= Time.deltaTime;
            if (SaveData.instance.data.playLockTimerExp <= 0f) {
                SaveData.instance.data.playLockTimerExp = 0f;
            }
        }
    }

    /** 終了フラグON用.*/
    private void Finish() {
        ApplicationQuit();
    }

    public void OpenTapJoyMessage(int tapPoints)
    {
        tapJoyMessageObject.SetActive(true);
        // The title follows the non-button language, and the body shows the count, so 25 becomes
        // "x25".
        tapJoyMessageWindowTitle.text = GetLanguageIsJapanese(false) ? "Soulをゲットしました！" : "You got Soul!";
        tapJoyMessageWindow.text = "x" + tapPoints;
        tapJoyMessageWindow.openFlag = true;
    }

    public void FinishTapJoyMessage()
    {
        tapJoyMessageObject.SetActive(false);
    }

    /// <summary>
    /// Reply to a status upload; SaveUserStatusFinish reads user_id, deviceId, resistered_id and
    /// delete_flg.
    /// </summary>
    [Serializable]
    public class UserStatus {
        public int user_id;
        public string deviceId;
        public string user_state01;
        public string user_state02;
        public string user_state03;
        public string user_state04;
        public string user_state05;
        public string resistered_id;
        public int delete_flg;

        public bool status;
        public bool eof;
    }

    /// <summary>
    /// Download reply: userAchieve has one digit per stage, userItems has underscore-separated
    /// counts, and unit and arms rows follow; eof must be true for anything to be applied.
    /// </summary>
    public class UserStatusItems {
        public string userAchieve;
        public string userItems;
        public string userEvent;
        public bool status;

        /// <summary>
        /// Applied only when there are five or more entries.
        /// </summary>
        public UnitStatus[] unitList; // ユーザーユニット
        public ArmsStatus[] armsList; // ユーザーアーム

        public bool eof;

        public class UnitStatus {
            public int id;
            public int sid;
            public int userId;
            public int unitId;
            public int unitLevel;
            public int unitExp;
            public int armsId;
            public int isdeck;
        }

        public class ArmsStatus {
            public string name;
            public int id;
            public int sid;
            public int armsId;
            public int unitId;
        }
    }

    /// <summary>
    /// Ad settings list; GetAdFlag looks entries up by id.
    /// </summary>
    [Serializable]
    public class AdList {
        public Ad[] adList;

        [Serializable]
        public class Ad {
            public int id;
            public int appearanceId;
            public int percentage;
            public int state01;	//1：ガチャからの補充有り
            public int state02;	//1：ガチャからの補充有り
            public int state03;
            public int state04;	//0：なし　1：地表の表示 
            public int state05;
            public int state06;	//0：なし　1：地表の表示
            public string string01;
            public string string02;
        }
    }

    /// <summary>
    /// Server-driven dialog entries; LoadIncentiveFlagSuccess uses the first one with activeFlg 1.
    /// </summary>
    [Serializable]
    public class IncentiveFlag {
        public Attribute[] incentive_list;

        [Serializable]
        public class Attribute {
            public int id;				// id
            public int activeFlg;		// 有効フラグ
            public string startDatetime;// 有効開始日時
            public string endDatetime;	// 有効終了日時
            public int dispType;		// 表示タイミング
            /// <summary>
            /// Version-check entries need a value above 8; other entries compare it with the stage
            /// record count.
            /// </summary>
            public int intervalType;	// 表示間隔指定項目
            public int intervalVolume;	// 表示間隔間隔
            public int stateCode;		// 指定間隔状態
            /// <summary>
            /// 1 hides the NG button and 2 hides the OK button.
            /// </summary>
            public int textCode;		// YES/NO表示
            /// <summary>
            /// -1 marks an entry that is shown until accepted once.
            /// </summary>
            public int isOneTimeOnly;	// 一回のみのものか
            /// <summary>
            /// InformationDialogPositive handles 1, 2, 3 and 21.
            /// </summary>
            public int incentiveType;	// 付与項目
            public int incentiveVolume;	// 付与量
            public string title;		// タイトル
            public string message;		// 本文
            public string textOk;		// OKボタン名称
            public string textNg;		// NGボタン名称
            public string imageName;	// イメージ画像
            public string url;			// URL
        }
    }
}
