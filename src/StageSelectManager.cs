/*
 * Runs the stage select scene. On Start it fills the deck portraits and builds this world's stage
 * icons by cloning a row of template icons upward. It also points the drag camera near the
 * player's progress, shows lives and the shop "new" marker, and can replay the pop-in of a stage
 * that was just opened. Each frame, Update refreshes the life counter and, for the two special
 * stages, a lock countdown. Tapping a stage opens the ready window, which reads star progress,
 * stage master data and item counts. World and mode switches change static WorldManager state and
 * reload this same scene, so static fields such as firstFlag and autoNextStageOpen carry state
 * from one load to the next.
 */
using UnityEngine;
using System.Collections.Generic;

///<summary>
///ステージセレクトシーンのメイン処理
///</summary>
public class StageSelectManager : MonoBehaviour
{
    /// <summary>
    /// Scratch vector that StartDragCamera uses to compute the drag collider's size.
    /// </summary>
    private Vector3 vecTemp;
    //デッキキャラのアイコン
    public UISprite DeckChara1;
    public UISprite DeckChara2;
    public UISprite DeckChara3;
    public UISprite DeckChara4;
    public UISprite DeckChara5;
    //デッキキャラのランク
    public UISprite DeckChara1Rank;
    public UISprite DeckChara2Rank;
    public UISprite DeckChara3Rank;
    public UISprite DeckChara4Rank;
    public UISprite DeckChara5Rank;
    //ショップ-ニューアイコン
    public GameObject NewObject;

    // UI
    public UISprite background;
    public UISprite backButton;
    public HelpManager helpManager;
    public LoginBonus loginBonusWindow;

    ///<summary>回復できる最大回数</summary>
    public static int recoveryMaxNum = 5;
    ///<summary>復活できる最大回数</summary>
    public static int resurrectionMaxNum = 1;

    /// <summary>
    /// StartDragCamera moves this camera's local y to the current stage's icon, clamped to at most
    /// 1700.
    /// </summary>
    public UIDraggableCamera dragCamera;
    /// <summary>
    /// StartDragCamera resizes this collider so that dragging covers every block of cloned icons.
    /// </summary>
    public UISprite cameraDragCollider;

    public UILabel restLifeText;//残りライフのテキスト

    /// <summary>
    /// Shows the time to the next life as mm:ss. It is blank once lives are full.
    /// </summary>
    public UILabel timerLabel;//ライフ回復時間

    public MessageWindow shopWindow;//ショップ画面	

    //ヘルプボタン
    public List<UILabel> shopLifeText;//ライフのテキスト
    public List<UILabel> shopHammerText;//ハンマーのテキスト
    public List<UILabel> shopContinueText;//復活のテキスト
    //ショップ2-アイテム
    public List<UILabel> shopRainbowText;//レインボーのテキスト
    public List<UILabel> shopLifeLimitPlusText;//最大ライフ数のプラスのテキスト
    public List<UILabel> shopSlowText;//スロー00テキスト
    public List<UILabel> shopBombText;//ボムテキスト
    public List<UILabel> shopCrossText;//十字架テキスト

    public MessageWindow diamondShopWindow;//ダイアモンドショップ画面

    /// <summary>
    /// Static, so it survives scene reloads. While it is true, StartDragCamera resets the stage
    /// number from progress once and then clears it. SetDifficultWorld sets it back to true.
    /// </summary>
    public static bool firstFlag = true;

    /// <summary>
    /// Template icons for one block of stages. InitStageIcon clones them block after block and then
    /// hides these originals.
    /// </summary>
    public List<StageIcon> stageIcons;
    /// <summary>
    /// Holds the clones in stage order, so index k is stage k+1 of the current world.
    /// InitNextStageMotion and PlayStageParticle index into it.
    /// </summary>
    public List<StageIcon> stageIconsAll;
    /// <summary>
    /// Vertical distance between cloned blocks. StartDragCamera adds it to the collider height once
    /// per block.
    /// </summary>
    public float copyOffsetY;

    public GameObject nextWorldButton;
    public GameObject prevWorldButton;

    public MessageWindow readyWindow;

    public GameObject treasureWindow;
    public UISprite treasureSprite;
    public UISprite treasureItem;
    public UILabel treasureNum;
    private GameObject checkSprite;

    public Heart heart;
    public GameObject playLock;

    public BuyDiamondButton lifePointBuyButton;
    public UILabel stageNumLabel;
    public UILabel enemyNumLabel;
    public UILabel stageDataLabel;
    public UILabel recovaryNumLabel;
    public UILabel revivalNumLabel;
    public GameObject playButton;
    public GameObject playButtonLogo;
    public GameObject playButtonNormal;
    public DifficultButton playNormal;
    public DifficultButton playEasy;
    public DifficultButton playHard;
    public GameObject playstageData;
    public UILabel openTime;
    /// <summary>
    /// Set only for special stage numbers 1000, 1003 and 1006. Any other stage number leaves the
    /// earlier value in place.
    /// </summary>
    private int getUnitId;
    /// <summary>
    /// Mode of the ready window opened last: 0 is a normal stage, 1 the EXP stage, 2 the coin stage
    /// and 3 a unit stage. Update reads it to decide which lock timer to show.
    /// </summary>
    private int difficult;
    private UILabel titleLabel;
    private UISprite itemSprite;
    private UISprite lockSprite;

    public MessageWindow unlockWindow;

    public UISprite normalLogo;
    public UISprite extraLogo;

    /// <summary>
    /// Set by SetNextStageMotion before this scene loads. InitNextStageMotion consumes it once.
    /// </summary>
    private static bool autoNextStageOpen = false;
    private static bool shopNewFlag = false;
    public ParticleSystem stageParticle;
    /// <summary>
    /// Shown while the new-stage animation plays and hidden again just before the ready window
    /// opens.
    /// </summary>
    public GameObject animeFilter;

    void Awake()
    {
    }

    void Start()
    {
        // Map BGM is requested here and again at the end of Start.
        MainManager.instance.SetBGM(MainManager.BgmType.BgmMap);
        // キャラクター取得
        InitChara();
        // The icons come first: StartDragCamera and InitNextStageMotion read them.
        InitStageIcon();
        // Highlights the current mode's logo button.
        InitLogo();
        StartDragCamera();
        InitLife();
        InitNextStageMotion();

        //ショップ-ニューアイコン
        InitShopNewFlag();
        InitLoginBonus();
        ShopNewFlagJudge();
        MainManager.instance.SetBGM(MainManager.BgmType.BgmMap);

        // The invite reward check runs only while unit 10 has no level above zero. Once
        // SuccessFaceBookLisst inserts unit 10, later loads skip the request.
        if (SaveData.instance.oRMAccess.GetUnitMaxLevel(10) <= 0)
        {
            GetFaceBookList();
        }

    }

	private void SetScoreSuccess(bool result) {
		// Logs the result it receives.
		Debug.Log ("AAAAAAA5_" + result);
	}

    void Update()
    {
        // The lives and the refill timer stay current.
        InitLife();
        // Locked EXP stage: the logo is hidden and the countdown is shown as hh:mm:ss. For 3725 s
        // this gives 3725/3600 → 1 → "01", 3725/60 → 62 % 60 → "02", and 3725 % 60 → "05", so
        // "01:02:05".
        if (difficult == 1
            && SaveData.instance.data.playLockTimerExp > 0.0f)
        {
            playButtonLogo.SetActive(false);
            string openTimeText = ((int)(SaveData.instance.data.playLockTimerExp / 60f / 60f) % 60).ToString("00") + ":"
            + ((int)(SaveData.instance.data.playLockTimerExp / 60f) % 60).ToString("00") + ":"
            + ((int)(SaveData.instance.data.playLockTimerExp) % 60).ToString("00");
            // The collider comes back on when the ready window opens again.
            playButton.GetComponent<BoxCollider>().enabled = false;
            openTime.text = openTimeText;
        }
        else if (difficult == 2
            && SaveData.instance.data.playLockTimerCoin > 0.0f)
        {
            playButtonLogo.SetActive(false);
            string openTimeText = ((int)(SaveData.instance.data.playLockTimerCoin / 60f / 60f) % 60).ToString("00") + ":"
            + ((int)(SaveData.instance.data.playLockTimerCoin / 60f) % 60).ToString("00") + ":"
            + ((int)(SaveData.instance.data.playLockTimerCoin) % 60).ToString("00");
            playButton.GetComponent<BoxCollider>().enabled = false;
            openTime.text = openTimeText;
        }
    }

    void StartDragCamera()
    {
        // Runs only on the first load, or after a mode switch. It sets the stage number to one
        // less than the stars count.
        if (firstFlag == true)
        {
            //stageのカウントを現在の進捗状況に
            WorldManager.SetStageNumber(WorldManager.GetStageStarsCount() - 1);
            firstFlag = false;
        }

        vecTemp = cameraDragCollider.transform.localScale;
        // The collider is made twice the screen width. The height grows by one copyOffsetY per
        // block, because integer division of clones by templates counts the blocks: 20 clones over
        // 5 templates adds 4 × copyOffsetY.
        vecTemp.x = Screen.width * 2;
        vecTemp.y += copyOffsetY * (stageIconsAll.Count / stageIcons.Count);
        cameraDragCollider.SetDimensions((int)vecTemp.x, (int)vecTemp.y);

        //進捗状況より少し下を映し出す
        GameObject obj = GameObject.Find(WorldManager.GetStageNumber().ToString("000"));
        if (obj == null)
        {
            return;
        }

        // For stages 1 to 5 the camera keeps its start position.
        if(WorldManager.GetStageNumber() <= 5)
        {
            return;
        }

        Vector3 vecCameraPosition = dragCamera.transform.localPosition;
        vecCameraPosition.y = obj.transform.localPosition.y;
        // The camera's y is never set above 1700, even when the icon sits higher.
        if (vecCameraPosition.y > 1700)
        {
            vecCameraPosition.y = 1700;
        }
        dragCamera.transform.localPosition = vecCameraPosition;
    }

    //=================================================================
    //ターゲットアイコンセット用
    void SetCameraTargetIcon(string index)
    {
        // The icon name is parsed as the stage number. A string that is not a number makes
        // int.Parse throw a FormatException.
        WorldManager.SetStageNumber(int.Parse(index));
    }

    //=================================================================
    //ライフ残量表示用
    void InitLife()
    {
        restLifeText.text = SaveData.instance.data.chancePoint.ToString();
        // At the cap MainManager holds the timer: nothing to wait for.
        if (SaveData.instance.data.chancePoint >= SaveData.chanceMax + SaveData.instance.data.addChance)
        {
            timerLabel.text = string.Empty;
            return;
        }
        // The timer is read as seconds and minutes wrap at 60. For example, 125 s shows "02:05".
        float lifeTimer = SaveData.instance.data.addChanceTimer;
        timerLabel.text = ((int)(lifeTimer / 60f) % 60).ToString("00") + ":"
        + ((int)(lifeTimer) % 60).ToString("00");
    }

    //=================================================================
    //ライフ購入ガイドウインドウ表示用
    public void OpenLifePointBuyWindow()
    {
    }

    //=================================================================
    private void OpenShopWindow()
    {
        // Only raises the window's openFlag.
        shopWindow.openFlag = true;
    }

    //=================================================================
    private void OpenDiamondShopWindow()
    {
        diamondShopWindow.openFlag = true;
    }

    //=================================================================
    void InitStageIcon()
    {
        // A negative world number means none has been chosen. The world is then picked from
        // progress at 100 stages per world, so a stars count of 250 gives world 2.
        if (WorldManager.GetWorldNumber() < 0)
        {
            //進捗状況から開く世界を決める
            WorldManager.SetWorldNumber(WorldManager.GetStageStarsCount() / 100);
            // When every stage has stars and the count is an exact multiple of 100, for example
            // total 200 and count 200, the division points one world past the last. This steps
            // back to world 1.
            if (WorldManager.GetStageStarsCount() >= WorldManager.GetStageTotal()
                && WorldManager.GetStageStarsCount() % 100 == 0)
            {
                WorldManager.SetWorldNumber(WorldManager.GetWorldNumber() - 1);
            }
        }

        // Each world holds up to 100 stages, but the last world may be partial. With a total of
        // 250 in world 2, 250 < 300, so stageNum is 50.
        int stageNum = 100;
        if (WorldManager.GetStageTotal() < 100 * (WorldManager.GetWorldNumber() + 1))
        {
            //進捗状況より下すべてのステージその世界にいたらステージ数を減らす
            stageNum = WorldManager.GetStageTotal() % 100;
        }

        //スプライトを上に複製してあるだけ実体化する
        for (int i = 0; i < (stageNum - 1) / stageIcons.Count + 1; i++)
        {
            for (int j = 0; j < stageIcons.Count; j++)
            {
                // Each clone goes under the template's parent with the same scale, raised by one
                // copyOffsetY per block.
                StageIcon icon = (Instantiate(stageIcons[j].gameObject) as GameObject).GetComponent<StageIcon>();
                icon.transform.parent = stageIcons[j].transform.parent;
                icon.transform.localScale = stageIcons[j].transform.localScale;
                icon.transform.localPosition = stageIcons[j].transform.localPosition + Vector3.up * i * copyOffsetY;
                // The name is the stage number across all worlds. In world 1, block 0 and j = 4
                // give 0 + 4 + 1 + 100 = 105, so "105". StartDragCamera finds icons by this name.
                icon.name = (i * stageIcons.Count + j + 1 + 100 * WorldManager.GetWorldNumber()).ToString("000");
                icon.Init();
                stageIconsAll.Add(icon);
            }
        }
        for (int i = 0; i < stageIcons.Count; i++)
        {
            // The templates are hidden so that only the numbered clones show.
            stageIcons[i].gameObject.SetActive(false);
        }

        //実体化したら各背景も同時に切り替える
        background.spriteName = WorldManager.GetBackgroundSpriteName();
    }

    void SetNextWorld()
    {
        // Removing both colliders stops any further world-button taps while the scene reloads.
        Destroy(nextWorldButton.GetComponent<BoxCollider>());
        Destroy(prevWorldButton.GetComponent<BoxCollider>());

        WorldManager.SetWorldNumber(WorldManager.GetWorldNumber() + 1);
        // Reloading the same scene rebuilds the icons. The world number is already set, so
        // InitStageIcon keeps it.
        SceneManager2.instance.Load("StageSelect000");
    }

    void SetPrevWorld()
    {
        Destroy(nextWorldButton.GetComponent<BoxCollider>());
        Destroy(prevWorldButton.GetComponent<BoxCollider>());

        WorldManager.SetWorldNumber(WorldManager.GetWorldNumber() - 1);
        SceneManager2.instance.Load("StageSelect000");
    }

    void SetDifficultWorld()
    {
        Destroy(nextWorldButton.GetComponent<BoxCollider>());
        Destroy(prevWorldButton.GetComponent<BoxCollider>());

        // Switches between Normal and Difficult mode.
        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            WorldManager.worldMode = WorldManager.Mode.Difficult;
        }
        else
        {
            WorldManager.worldMode = WorldManager.Mode.Normal;
        }

        SceneManager2.instance.Load("StageSelect000");

        // Makes StartDragCamera realign the stage number on the next load.
        firstFlag = true;
    }

    ///<summary>準備画面OPEN</summary>
    public void OpenReadyWindow(bool clearFlag, int difficult)
    {
        // Uses the stage number set before the call, by SetCameraTargetIcon or by the post-clear
        // motion.
        int stageNum = WorldManager.GetStageNumber();
        this.difficult = difficult;
        // The play collider is re-enabled on every open. A locked special stage disables it again
        // below, and Update keeps it disabled.
        playButton.GetComponent<BoxCollider>().enabled = true;

        float playTimeExp;
        string playTimeText;
        float playTimeGold;
        string playTimeTextGold;

        // Normal stage: the play button is swapped for the three difficulty buttons.
        if (difficult == 0) //difficult=0＝ＳＴＡＧＥのボタンon
        {
            //ステージ数表示
            stageNumLabel.text = "STAGE " + stageNum;
            stageDataLabel.text = string.Empty;
            playButton.SetActive(false);
            playButtonNormal.SetActive(true);
            playstageData.SetActive(false);

            // The stage has a stars entry, which means it has been played before. Its star value
            // decides which rank icons are "off" and which buttons unlock.
            if (SaveData.instance.data.stageStars.Count >= stageNum)
            {
                int stageStar = SaveData.instance.data.stageStars[stageNum - 1];
                switch (stageStar)
                {
                    // One star unlocks Normal but leaves Hard behind its filter. Two or three
                    // stars unlock both. Any other value leaves the buttons as they were. Easy is
                    // never locked here.
                    case 1://＝星一個の場合
                        playEasy.icon.spriteName = "rank_1_off";
                        playNormal.icon.spriteName = "rank_2_on";
                        playHard.icon.spriteName = "rank_3_on";
                        playNormal.fillter.gameObject.SetActive(false);
                        playNormal.colider.enabled = true;
                        playHard.fillter.gameObject.SetActive(true);
                        playHard.colider.enabled = false;
                        break;
                    case 2://＝星二個の場合
                        playEasy.icon.spriteName = "rank_1_off";
                        playNormal.icon.spriteName = "rank_2_off";
                        playHard.icon.spriteName = "rank_3_on";
                        playNormal.fillter.gameObject.SetActive(false);
                        playNormal.colider.enabled = true;
                        playHard.fillter.gameObject.SetActive(false);
                        playHard.colider.enabled = true;
                        break;
                    case 3://＝星三個の場合
                        playEasy.icon.spriteName = "rank_1_off";
                        playNormal.icon.spriteName = "rank_2_off";
                        playHard.icon.spriteName = "rank_3_off";
                        playNormal.fillter.gameObject.SetActive(false);
                        playNormal.colider.enabled = true;
                        playHard.fillter.gameObject.SetActive(false);
                        playHard.colider.enabled = true;
                        break;
                }
            }
            else
            {
                // Stage without a stars entry: every rank icon is "on", and Normal and Hard are
                // filtered with their colliders off.
                playEasy.icon.spriteName = "rank_1_on";
                playNormal.icon.spriteName = "rank_2_on";
                playHard.icon.spriteName = "rank_3_on";
                playNormal.fillter.gameObject.SetActive(true);
                playNormal.colider.enabled = false;
                playHard.fillter.gameObject.SetActive(true);
                playHard.colider.enabled = false;
            }
        }
        else if (difficult == 1) //＝ＥＸＰ
        {
            //ステージ数表示
            stageNumLabel.text = "STAGE SPECIAL";
            stageDataLabel.text = "Get a Exp";
            playButton.SetActive(true);
            playButtonNormal.SetActive(false);
            playstageData.SetActive(true);
            playButtonLogo.SetActive(true);

            // While the EXP lock timer is running, the logo is hidden, the play collider is
            // disabled and the remaining time is shown.
            if (SaveData.instance.data.playLockTimerExp > 0.0f)
            {
                playButtonLogo.SetActive(false);
                playTimeExp = SaveData.instance.data.playLockTimerExp;
                playTimeText = ((int)(playTimeExp / 60f / 60f) % 60).ToString("00") + ":"
                + ((int)(playTimeExp / 60f) % 60).ToString("00") + ":"
                + ((int)(playTimeExp) % 60).ToString("00");
                playButton.GetComponent<BoxCollider>().enabled = false;
                openTime.text = playTimeText;
            }
            else
            {
                openTime.text = string.Empty;
            }
        }
        else if (difficult == 2) //＝ＧＯＬＤ
        {
            //ステージ数表示
            stageNumLabel.text = "STAGE SPECIAL";
            stageDataLabel.text = "Get a Coin";
            playButton.SetActive(true);
            playButtonNormal.SetActive(false);
            playstageData.SetActive(true);
            playButtonLogo.SetActive(true);

            if (SaveData.instance.data.playLockTimerCoin > 0.0f)
            {
                playButtonLogo.SetActive(false);
                playTimeGold = SaveData.instance.data.playLockTimerCoin;
                playTimeTextGold = ((int)(playTimeGold / 60f / 60f) % 60).ToString("00") + ":"
                + ((int)(playTimeGold / 60f) % 60).ToString("00") + ":"
                + ((int)(playTimeGold) % 60).ToString("00");
                playButton.GetComponent<BoxCollider>().enabled = false;
                openTime.text = playTimeTextGold;
            }
            else
            {
                openTime.text = string.Empty;
            }
        }
        else if (difficult == 3)
        {
            //ステージ数表示
            stageNumLabel.text = "STAGE SPECIAL";
            playButtonLogo.SetActive(true);

            switch (stageNum)
            {
                case 1000:
                    getUnitId = 6;
                    break;
                case 1003:
                    getUnitId = 7;
                    break;
                case 1006:
                    getUnitId = 10;
                    break;
                default:
                    break;
            }

            if (SaveData.instance.oRMAccess.GetUnitMaxLevel(getUnitId) > 0)
            {
                stageDataLabel.text = "Completed";
            }
            else
            {
                stageDataLabel.text = "Get a New Job";
            }
            openTime.text = string.Empty;
            playButton.SetActive(true);
            playButtonNormal.SetActive(false);
            playstageData.SetActive(true);
        }

        //出現するエネミー表示
        int enemyNum = 0;
        // The enemy total adds the five enemy counts of each wave group. Wave 1 is always read.
        // Each later wave counts only while every wave before it is above zero, so a zero wave
        // ends the chain.
        Mst_Stage oStageData = SaveData.instance.oRMAccessMst.GetStage(WorldManager.GetStageNumber());//ステージのマスターデータを取得して変数に入れる
        Mst_Group oStageGroup;
        oStageGroup = SaveData.instance.oRMAccessMst.GetGroup(oStageData.wave1);
        enemyNum += oStageGroup.enemy_1_num + oStageGroup.enemy_2_num + oStageGroup.enemy_3_num + oStageGroup.enemy_4_num + oStageGroup.enemy_5_num;
        if (oStageData.wave2 > 0)
        {
            oStageGroup = SaveData.instance.oRMAccessMst.GetGroup(oStageData.wave2);
            enemyNum += oStageGroup.enemy_1_num + oStageGroup.enemy_2_num + oStageGroup.enemy_3_num + oStageGroup.enemy_4_num + oStageGroup.enemy_5_num;
            if (oStageData.wave3 > 0)
            {
                oStageGroup = SaveData.instance.oRMAccessMst.GetGroup(oStageData.wave3);
                enemyNum += oStageGroup.enemy_1_num + oStageGroup.enemy_2_num + oStageGroup.enemy_3_num + oStageGroup.enemy_4_num + oStageGroup.enemy_5_num;
                if (oStageData.wave4 > 0)
                {
                    oStageGroup = SaveData.instance.oRMAccessMst.GetGroup(oStageData.wave4);
                    enemyNum += oStageGroup.enemy_1_num + oStageGroup.enemy_2_num + oStageGroup.enemy_3_num + oStageGroup.enemy_4_num + oStageGroup.enemy_5_num;
                    if (oStageData.wave5 > 0)
                    {
                        oStageGroup = SaveData.instance.oRMAccessMst.GetGroup(oStageData.wave5);
                        enemyNum += oStageGroup.enemy_1_num + oStageGroup.enemy_2_num + oStageGroup.enemy_3_num + oStageGroup.enemy_4_num + oStageGroup.enemy_5_num;
                    }
                }
            }
        }
        // For example, waves of 3 and 2 with wave 3 at 0 give 5, and the boss makes 6.
        enemyNum++;//＋1ボス敵
        enemyNumLabel.text = enemyNum.ToString();

        //回復アイテム表示
        if (SaveData.instance.data.recovery > recoveryMaxNum)
        {
            recovaryNumLabel.text = "x" + recoveryMaxNum.ToString();
        }
        else
        {
            recovaryNumLabel.text = "x" + SaveData.instance.data.recovery.ToString();
        }

        //復活  表示
        if (SaveData.instance.data.resurrection > resurrectionMaxNum)
        {
            revivalNumLabel.text = "x" + resurrectionMaxNum.ToString();
        }
        else
        {
            revivalNumLabel.text = "x" + SaveData.instance.data.resurrection.ToString();
        }

        //宝箱の手に入れるアイテム表示
        if (treasureWindow.activeSelf)
            treasureWindow.SetActive(false);

        //準備画面表示
        readyWindow.Open();
    }

    ///<summary>準備画面にて　縦ＳＴＡＧＥ>はじめる"ボタンが押された</summary>
    private void Play()
    {
        // With at least one life, the heart animation starts and is given the name "PlayStage" and
        // the button. With no lives, the buy window opens only if its button is active in the
        // hierarchy. Otherwise nothing happens.
        if (SaveData.instance.data.chancePoint > 0)
        {
            heart.PlayAnimation(gameObject, "PlayStage", playLock);
        }
        else if (lifePointBuyButton.gameObject.activeInHierarchy)
        {
            lifePointBuyButton.OpenBuyWindow();
        }
    }

    ///<summary>準備画面にて　EASY"ボタンが押された</summary>
    private void PlayEasy()
    {
        // The static difficulty is set before the animation starts, so it is already in place when
        // the stage loads.
        if (SaveData.instance.data.chancePoint > 0)
        {
            GameSystem.difficult = GameSystem.Difficult.Easy;
            heart.PlayAnimation(gameObject, "PlayStage", playEasy.gameObject);
        }
        else if (lifePointBuyButton.gameObject.activeInHierarchy)
        {
            lifePointBuyButton.OpenBuyWindow();
        }
    }

    ///<summary>準備画面にて　NORMAL"ボタンが押された</summary>
    private void PlayNormal()
    {
        if (SaveData.instance.data.chancePoint > 0)
        {
            GameSystem.difficult = GameSystem.Difficult.Normal;
            heart.PlayAnimation(gameObject, "PlayStage", playNormal.gameObject);
        }
        else if (lifePointBuyButton.gameObject.activeInHierarchy)
        {
            lifePointBuyButton.OpenBuyWindow();
        }
    }

    ///<summary>準備画面にて　HARD"ボタンが押された</summary>
    private void PlayHard()
    {
        if (SaveData.instance.data.chancePoint > 0)
        {
            GameSystem.difficult = GameSystem.Difficult.Hard;
            heart.PlayAnimation(gameObject, "PlayStage", playHard.gameObject);
        }
        else if (lifePointBuyButton.gameObject.activeInHierarchy)
        {
            lifePointBuyButton.OpenBuyWindow();
        }
    }

    private void PlayStage()
    {
        // Loads the Stage scene. Its name is the one the play handlers pass to
        // heart.PlayAnimation.
        SceneManager2.instance.Load("Stage");
    }

    private void PlayEvent()
    {
        SceneManager2.instance.Load("EventGame");
    }

    //====================================================
    //ユニット獲得ウィンドウのオープン
    public void OpenUnlockWindow(string unlockItemSpriteName, string unlockItemItemName, string unlockPowerText)
    {
        // The children are looked up by name. If one is missing, FindChild returns null and the
        // GetComponent call throws.
        unlockWindow.transform.FindChild("UnlockItemSprite").GetComponent<UISprite>().spriteName = unlockItemSpriteName;
        unlockWindow.transform.FindChild("UnlockItemName").GetComponent<UILabel>().text = unlockItemItemName;
        unlockWindow.transform.FindChild("UnlockPowerText").GetComponent<UILabel>().text = unlockPowerText;
        unlockWindow.Open();
    }

    //=========================================================================
    //ランキング用
    private void SetRankingToStage()
    {
        // Sets a static flag on RankingManager.
        RankingManager.stageSelectToRankingFlag = true;
    }

    //初期化処理
    void InitLogo()
    {
        // The current mode's logo is tinted green and its collider disabled, so only the other
        // mode's button can be tapped. The Normal branch leaves extraLogo untouched.
        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            normalLogo.color = new Color(0.4f, 1.0f, 0.2f, 1.0f);
            normalLogo.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            normalLogo.color = Color.white;
            extraLogo.color = new Color(0.4f, 1.0f, 0.2f, 1.0f);
            extraLogo.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    //==========================================
    //キャラ情報の取得
    void InitChara()
    {
        List<Tbl_User_Unit> unit = SaveData.instance.oRMAccess.GetUnit();
        Mst_Unit mstUnit = null;

        for (int i = 0; i < unit.Count; i++)
        {
            // Master data is looked up by both unit id and level. The isdeck value then chooses
            // the slot, and any value other than 1 to 5 is skipped.
            mstUnit = SaveData.instance.oRMAccessMst.GetUnit(unit[i].unit_id, unit[i].unit_level);

            switch (unit[i].isdeck)
            {
                //デッキNo１
                case 1:
                    DeckChara1.color = Color.white;
                    DeckChara1.spriteName = "icon_" + mstUnit.imageId;
                    DeckChara1Rank.spriteName = "rank_" + mstUnit.rank;
                    break;
                //デッキNo２
                case 2:
                    DeckChara2.color = Color.white;
                    DeckChara2.spriteName = "icon_" + mstUnit.imageId;
                    DeckChara2Rank.spriteName = "rank_" + mstUnit.rank;
                    break;
                //デッキNo３
                case 3:
                    DeckChara3.color = Color.white;
                    DeckChara3.spriteName = "icon_" + mstUnit.imageId;
                    DeckChara3Rank.spriteName = "rank_" + mstUnit.rank;
                    break;
                //デッキNo４
                case 4:
                    DeckChara4.color = Color.white;
                    DeckChara4.spriteName = "icon_" + mstUnit.imageId;
                    DeckChara4Rank.spriteName = "rank_" + mstUnit.rank;
                    break;
                //デッキNo５
                case 5:
                    DeckChara5.color = Color.white;
                    DeckChara5.spriteName = "icon_" + mstUnit.imageId;
                    DeckChara5Rank.spriteName = "rank_" + mstUnit.rank;
                    break;
            }
        }
    }

    //=========================================
    //ゲイム後のステージのモーションの初期化
    void InitNextStageMotion()
    {
        // Runs at most once per SetNextStageMotion call.
        if (autoNextStageOpen == false)
        {
            return;
        }

        // The flag is cleared first so that a later reload does not replay the animation.
        autoNextStageOpen = false;
        int stageNum = WorldManager.GetStageNumber();

        //タップしたボタンからモーション再生
        // stageIconsAll holds this world's icons only: world 1's stage 105 is its fifth.
        StageIcon icon = stageIconsAll[stageNum - 1 - 100 * WorldManager.GetWorldNumber()];//-1
        if (icon.sprite.gameObject.activeSelf == false)
        {
            icon.sprite.gameObject.SetActive(true);
        }

        if (animeFilter.activeSelf == false)
        {
            animeFilter.SetActive(true);
        }

        // The full scale is saved and then set to zero. iTween grows the icon back to it over 1.5
        // s with a bounce, and on completion calls PlayStageParticle on this object.
        Vector3 vecScale = icon.sprite.transform.localScale;
        icon.sprite.transform.localScale = Vector3.zero;

        iTween.ScaleTo(icon.sprite.gameObject,
            iTween.Hash(
            "x", vecScale.x,
            "y", vecScale.y,
            "z", vecScale.z,
            "time", 1.5f,
            "oncomplete", "PlayStageParticle",
            "oncompletetarget", gameObject,
            "easetype", iTween.EaseType.easeOutBounce));
    }

    void PlayStageParticle()
    {
        int stageNum = WorldManager.GetStageNumber();
        // Uses the same index as InitNextStageMotion and moves the particle to that icon before
        // opening the ready window.
        StageIcon icon = stageIconsAll[stageNum - 1 - 100 * WorldManager.GetWorldNumber()];//-1
        stageParticle.transform.localPosition = icon.transform.localPosition;
        SetNextStageReadyWindow();
    }

    void SetNextStageReadyWindow()
    {
        // The filter is hidden before the ready window opens in normal-stage mode (difficult 0).
        if (animeFilter.activeSelf == true)
        {
            animeFilter.SetActive(false);
        }

        OpenReadyWindow(false, 0);
    }

    //=========================================
    ///<summary>On the way back after a first clear, with WorldManager's stage number set to the stage that opens.</summary>
    public static void SetNextStageMotion()
    {
        autoNextStageOpen = true;
    }

    private void InitLoginBonus()
    {
        // Activates the login bonus window if it is inactive. What it shows from then on is
        // handled by LoginBonus.
        if (loginBonusWindow.gameObject.activeSelf == false)
        {
            loginBonusWindow.gameObject.SetActive(true);
        }
    }

    //=========================================
    //ショップニューアイコン
    void InitShopNewFlag()
    {
        // NewObject simply mirrors the static flag.
        if (shopNewFlag == true)
        {
            NewObject.SetActive(true);
        }
        else
        {
            NewObject.SetActive(false);
        }
    }

    //ショップニューフラグ管理
    void ShopNewFlagJudge()
    {
        //武器水増やしたらここいじる
        switch (SaveData.instance.data.stageStars.Count)
        {
            case 5:
                if (ShopManager.armsNewFlag[0] == 0)
                {
                    ShopManager.armsNewFlag[0] = 1;//1=new
                }
                break;

            case 6:
                if (ShopManager.armsNewFlag[1] == 0)
                {
                    ShopManager.armsNewFlag[1] = 1;
                }
                break;

            case 7:
                if (ShopManager.armsNewFlag[2] == 0)
                {
                    ShopManager.armsNewFlag[2] = 1;
                }
                break;

            case 8:
                if (ShopManager.armsNewFlag[3] == 0)
                {
                    ShopManager.armsNewFlag[3] = 1;
                }
                break;

            case 9:
                if (ShopManager.armsNewFlag[4] == 0)
                {
                    ShopManager.armsNewFlag[4] = 1;
                }
                break;

            case 12:
                if (ShopManager.armsNewFlag[5] == 0)
                {
                    ShopManager.armsNewFlag[5] = 1;
                }
                break;

            case 14:
                if (ShopManager.armsNewFlag[6] == 0)
                {
                    ShopManager.armsNewFlag[6] = 1;
                }
                break;

            case 16:
                if (ShopManager.armsNewFlag[7] == 0)
                {
                    ShopManager.armsNewFlag[7] = 1;
                }
                break;

            case 18:
                if (ShopManager.armsNewFlag[8] == 0)
                {
                    ShopManager.armsNewFlag[8] = 1;
                }
                break;

            case 20:
                if (ShopManager.armsNewFlag[9] == 0)
                {
                    ShopManager.armsNewFlag[9] = 1;
                }
                break;
            default:
                break;
        }
        // Saves the arms flags before they are checked for the icon below.
        ShopManager.SaveArmsNewFlag();

        //武器水増やしたらここいじる
        if (ShopManager.unitNewFlag[0] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(1) >= 5)
        {
            ShopManager.unitNewFlag[0] = 1;//1=new
        }

        if (ShopManager.unitNewFlag[1] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(2) >= 5)
        {
            ShopManager.unitNewFlag[1] = 1;
        }

        if (ShopManager.unitNewFlag[2] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(3) >= 5)
        {
            ShopManager.unitNewFlag[2] = 1;
        }

        if (ShopManager.unitNewFlag[3] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(4) >= 5)
        {
            ShopManager.unitNewFlag[3] = 1;
        }

        if (ShopManager.unitNewFlag[4] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(5) >= 5)
        {
            ShopManager.unitNewFlag[4] = 1;
        }

        if (ShopManager.unitNewFlag[5] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(6) >= 5)
        {
            ShopManager.unitNewFlag[5] = 1;
        }

        if (ShopManager.unitNewFlag[6] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(7) >= 5)
        {
            ShopManager.unitNewFlag[6] = 1;
        }

        if (ShopManager.unitNewFlag[7] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(8) >= 5)
        {
            ShopManager.unitNewFlag[7] = 1;
        }

        if (ShopManager.unitNewFlag[8] == 0
            && SaveData.instance.data.stageStars.Count == 10)
        {
            ShopManager.unitNewFlag[8] = 1;
        }

        if (ShopManager.unitNewFlag[9] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(9) >= 5)
        {
            ShopManager.unitNewFlag[9] = 1;
        }
        if (ShopManager.unitNewFlag[10] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(10) >= 5)
        {
            ShopManager.unitNewFlag[10] = 1;
        }
        if (ShopManager.unitNewFlag[11] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(11) >= 5)
        {
            ShopManager.unitNewFlag[11] = 1;
        }
        if (ShopManager.unitNewFlag[12] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(12) >= 5)
        {
            ShopManager.unitNewFlag[12] = 1;
        }
        if (ShopManager.unitNewFlag[13] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(13) >= 5)
        {
            ShopManager.unitNewFlag[13] = 1;
        }
        if (ShopManager.unitNewFlag[14] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(14) >= 5)
        {
            ShopManager.unitNewFlag[14] = 1;
        }
        if (ShopManager.unitNewFlag[15] == 0
            && SaveData.instance.oRMAccess.GetUnitMaxLevel(15) >= 5)
        {
            ShopManager.unitNewFlag[15] = 1;
        }

        ShopManager.SaveUnitNewFlag();

        // Any flag still at 1 in either array shows NewObject. These loops can only switch it on.
        for (int i = 0; i < ShopManager.armsNewFlag.Length; i++)
        {
            if (ShopManager.armsNewFlag[i] == 1)
            {
                NewObject.SetActive(true);
                break;
            }
        }

        for (int ii = 0; ii < ShopManager.unitNewFlag.Length; ii++)
        {
            if (ShopManager.unitNewFlag[ii] == 1)
            {
                NewObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// 招待状況の取得.
    /// </summary>
    void GetFaceBookList()
    {
        // Requests the invite list for this device and user. On success it calls
        // SuccessFaceBookLisst. The other two callbacks are null.
        Cross.FacebookService.LoadUnreflectedInviteList(Cross.FacebookManager.DeviceId, FB.UserId, 1, SuccessFaceBookLisst, null, null);
    }

    void SuccessFaceBookLisst(Cross.JsonOperation jo)
    {

        // The response is parsed into the invite reward list.
        var result = jo.GetJson<Cross.FacebookRecceiver.FacebookInviteRewardList>();

        // A non-empty list unlocks unit 10 and opens the unlock window with whatever it already
        // shows, because Open is used instead of OpenUnlockWindow. The server is then told the
        // reward was applied.
        if (result.list != null
            && result.list.Count > 0
            )
        {
            //自機アンロック
            SaveData.instance.oRMAccess.InsertUnit(10);
            unlockWindow.Open();
            Cross.FacebookService.ReflectInviteReward(Cross.FacebookManager.DeviceId, FB.UserId, null, null, null);
        }
    }
}
