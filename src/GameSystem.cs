using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Battle controller of the Stage scene: the deck's five units in their lanes, the stage's waves and
/// boss, the player's taps on the units, the pooled popups, the continue window and the clear.
/// </summary>
public class GameSystem : MonoBehaviour
{
	public enum Difficult
	{
		Easy,
		Normal,
		Hard
	}

	public static GameSystem instance;
	public static Difficult difficult;

	public List<PlayerBase> players = new List<PlayerBase>();
	public List<PlayerBase> spPlayers = new List<PlayerBase>();
	public Wall wall;

	public int recoveryNum;
	public int resurrectionNum;
	public int defenceNumber;
	public int totalenemy;

	public bool stop;
	public bool playerStop;
	public bool monsterStop;

	/// <summary>
	/// One template a player class, in the order PlayerBase, PlayerBonze, PlayerGunz, PlayerHolyKnight,
	/// PlayerMagic, PlayerMissile. Each sits in its own inactive lane object beside its "Bullet" sprite
	/// and its status icon; the lane object is copied for each deck unit.
	/// </summary>
	public List<PlayerBase> playerTemplates = new List<PlayerBase>();
	public EnemyBase enemyTemplate;
	public GameObject distance;
	public BossGauge bossGauge;
	public List<DamageLabelMove> damageLabels = new List<DamageLabelMove>();
	public List<EffectAnimation> effects = new List<EffectAnimation>();
	public List<Bullet> bullets = new List<Bullet>();

	public MessageWindow continueWindow;
	public UILabel continueLabel;
	public BuyDiamondButton continueBuyButton;
	public ResultWindow resultWindow;
	public StarManager starManager;

	public UILabel recoveryLabel;
	public UILabel resurrectionLabel;
	public UILabel defenceLabel;

	private Mst_Stage stage;
	private List<Tbl_User_Unit> deck;
	private int[] waves;
	private int[] waveTimes;
	private int wave;
	private float time;
	private int enemyCount;
	private EnemyBase boss;
	private PlayerBase chosen;
	private bool continueFlag;
	private bool endFlag;
	/// <summary>A first clear opens the next stage with its motion on the way back to the map.</summary>
	private bool nextStageMotion;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The fight waits for the count down (GameStart). The five deck units take lanes 1 to 5 in deck
	/// order, resting at y -277 of their lane objects.
	/// </summary>
	void Start()
	{
		stop = true;
		stage = SaveData.instance.oRMAccessMst.GetStage(WorldManager.GetStageNumber());
		defenceNumber = stage.gameover_count;
		recoveryNum = Mathf.Min(SaveData.instance.data.recovery, StageSelectManager.recoveryMaxNum);
		resurrectionNum = Mathf.Min(SaveData.instance.data.resurrection, StageSelectManager.resurrectionMaxNum);

		List<Tbl_User_Arms> arms = SaveData.instance.oRMAccess.GetArms();
		deck = SaveData.instance.oRMAccess.GetDeckUnit();
		for (int i = 0; i < deck.Count; i++)
		{
			players.Add(CreatePlayer(deck[i], arms, i + 1));
		}

		// Waves stop at the first empty one, as the ready window counts them; the boss is one more.
		waves = new int[] { stage.wave1, stage.wave2, stage.wave3, stage.wave4, stage.wave5 };
		waveTimes = new int[] { 0, stage.wave2_time, stage.wave3_time, stage.wave4_time, stage.wave5_time };
		totalenemy = 1;
		for (int i = 0; i < waves.Length && waves[i] > 0; i++)
		{
			Mst_Group group = SaveData.instance.oRMAccessMst.GetGroup(waves[i]);
			totalenemy += group.enemy_1_num + group.enemy_2_num + group.enemy_3_num + group.enemy_4_num + group.enemy_5_num;
		}

		// The play counts of each difficulty.
		switch (difficult)
		{
		case Difficult.Easy: SaveData.instance.data.countEasy++; break;
		case Difficult.Normal: SaveData.instance.data.countNormal++; break;
		case Difficult.Hard: SaveData.instance.data.countHard++; break;
		}
		continueBuyButton.buySccessMethodList.Add(new CallMethod(gameObject, "ContinueButton", string.Empty));
		MainManager.instance.SetBGM(MainManager.BgmType.BgmGame);
	}

	// Which class plays each unit, by the unit's imageId:
	//   PlayerBase        1 Swordsman, 7 Berserker, 12 Ninja
	//   PlayerBonze       5 Priest
	//   PlayerGunz        2 Archer, 4 Gunner, 8 Sniper
	//   PlayerHolyKnight  6 Holy Knight, 9 Lancer, 11 Paladin, 14 Dragoon, 15 Hero
	//   PlayerMagic       3 Mage, 13 Sage
	//   PlayerMissile     10 Missile Trooper
	int PlayerClass(int imageId)
	{
		switch (imageId)
		{
		case 5:
			return 1;
		case 2:
		case 4:
		case 8:
			return 2;
		case 6:
		case 9:
		case 11:
		case 14:
		case 15:
			return 3;
		case 3:
		case 13:
			return 4;
		case 10:
			return 5;
		}
		return 0;
	}

	/// <summary>
	/// Stats are the Mst_Unit row of the unit's level plus every arm whose unit is this unit: hp,
	/// attack and knockback add, wait shortens the attack interval, speed adds to the speed.
	/// </summary>
	PlayerBase CreatePlayer(Tbl_User_Unit unit, List<Tbl_User_Arms> arms, int line)
	{
		Mst_Unit mst = SaveData.instance.oRMAccessMst.GetUnit(unit.unit_id, unit.unit_level);
		PlayerBase template = playerTemplates[PlayerClass(mst.imageId)];
		Transform laneTemplate = template.transform.parent;
		GameObject lane = Instantiate(laneTemplate.gameObject) as GameObject;
		lane.transform.parent = laneTemplate.parent;
		lane.name = "lane" + line;
		lane.SetActive(true);
		PlayerBase player = lane.transform.FindChild(template.name).GetComponent<PlayerBase>();
		player.name = "unit" + line;
		player.status.name = "player" + line;

		player.imageId = mst.imageId;
		player.rank = mst.rank;
		player.hitPointMax = mst.hp;
		player.attack = mst.attack;
		player.attackcount = mst.attack_count;
		player.attackspeed = mst.attack_speed;
		player.knockback = mst.knockback;
		player.speed = mst.speed;
		player.attacktype = mst.atack_type;
		player.sptype = mst.sp_type;
		player.sp = mst.sp;
		player.sp2 = mst.sp2;
		for (int i = 0; i < arms.Count; i++)
		{
			if (arms[i].unit == unit.id)
			{
				Mst_Arms arm = SaveData.instance.oRMAccessMst.GetArms(arms[i].arms_id);
				player.hitPointMax += arm.hp;
				player.attack += arm.attack;
				player.attackspeed -= arm.wait;
				player.speed += arm.speed;
				player.knockback += arm.knockback;
			}
		}
		player.hitPoint = player.hitPointMax;

		// Lanes are 120 apart from x -120, as MoveAnimation places them.
		player.line = line;
		player.num = line - 1;
		player.moveline = line;
		Vector3 rest = new Vector3(-120 + (line - 1) * 120, -277f, 0);
		player.transform.localPosition = rest;
		player.status.transform.localPosition = rest;
		player.distance = distance;
		player.icon.spriteName = "icon_" + mst.imageId;
		player.gauge.fillAmount = 1f;

		TouchMessage touch = player.status.GetComponent<TouchMessage>();
		touch.sendObjects[0].sendObject = gameObject;
		touch.sendObjects[0].methodName = "TouchPlayer" + line;

		player.Init();
		if (player.sptype > 0)
		{
			spPlayers.Add(player);
		}
		return player;
	}

	void Update()
	{
		recoveryLabel.text = "x" + recoveryNum;
		resurrectionLabel.text = "x" + resurrectionNum;
		defenceLabel.text = defenceNumber.ToString();
		if (boss != null)
		{
			bossGauge.gauge.fillAmount = (float)boss.hitPoint / boss.hitPointMax;
		}
		// A fallen unit lies still without its collider, so the enemies walk past it; revived, it
		// fights again.
		for (int i = 0; i < players.Count; i++)
		{
			if (players[i].deathFlag && players[i].currentStatus == 2)
			{
				players[i].currentStatus = (int)PlayerBase.STATUS.death;
				players[i].collider.enabled = false;
			}
			else if (!players[i].deathFlag && players[i].currentStatus == (int)PlayerBase.STATUS.death)
			{
				players[i].currentStatus = 2;
			}
		}

		if (stop)
		{
			return;
		}
		time += Time.deltaTime;
		while (wave < waves.Length && waves[wave] > 0 && time >= waveTimes[wave])
		{
			SpawnGroup(waves[wave]);
			wave++;
		}
		// The boss comes once, in the middle lane, when every wave has come and only it is left to
		// beat; its gauge stays up after.
		if (boss == null && !bossGauge.gameObject.activeSelf && (wave == waves.Length || waves[wave] <= 0) && totalenemy == 1)
		{
			boss = SpawnEnemy(stage.boss_id, 3, 0f);
			boss.bossFlag = true;
			bossGauge.gameObject.SetActive(true);
			bossGauge.face.spriteName = "enemy_" + boss.imageId + "_1";
		}
	}

	/// <summary>Sent by the count down when it reaches 0.</summary>
	void GameStart()
	{
		stop = false;
	}

	/// <summary>
	/// A group's enemies come in random lanes from the template's height above the field, one a
	/// second after the other.
	/// </summary>
	void SpawnGroup(int groupId)
	{
		Mst_Group group = SaveData.instance.oRMAccessMst.GetGroup(groupId);
		int[] ids = { group.enemy_1, group.enemy_2, group.enemy_3, group.enemy_4, group.enemy_5 };
		int[] nums = { group.enemy_1_num, group.enemy_2_num, group.enemy_3_num, group.enemy_4_num, group.enemy_5_num };
		int order = 0;
		for (int i = 0; i < ids.Length; i++)
		{
			for (int j = 0; j < nums[i]; j++)
			{
				SpawnEnemy(ids[i], Random.Range(1, 6), order);
				order++;
			}
		}
	}

	/// <summary>Stats by difficulty: mst_enemy, mst_enemy_normal or mst_enemy_hard.</summary>
	EnemyBase SpawnEnemy(int enemyId, int line, float wait)
	{
		Mst_Enemy mst;
		switch (difficult)
		{
		case Difficult.Normal:
			mst = SaveData.instance.oRMAccessMst.GetEnemyNormal(enemyId);
			break;
		case Difficult.Hard:
			mst = SaveData.instance.oRMAccessMst.GetEnemyHard(enemyId);
			break;
		default:
			mst = SaveData.instance.oRMAccessMst.GetEnemyEasy(enemyId);
			break;
		}

		EnemyBase enemy = Instantiate(enemyTemplate) as EnemyBase;
		enemy.transform.parent = enemyTemplate.transform.parent;
		enemy.transform.localPosition = new Vector3(-120 + (line - 1) * 120, enemyTemplate.transform.localPosition.y, 0);
		enemyCount++;
		enemy.name = "enemy" + enemyCount;
		enemy.line = line;
		enemy.imageId = mst.imageId;
		enemy.hitPointMax = mst.hp;
		enemy.hitPoint = mst.hp;
		enemy.speed = mst.speed;
		enemy.attackwait = mst.wait;
		enemy.attack = mst.attack;
		enemy.atCount = mst.at_count;
		enemy.moveType = mst.move_type;
		enemy.range = mst.range;
		enemy.sp1 = mst.special1;
		enemy.sp2 = mst.special2;
		enemy.sp3 = mst.special3;
		enemy.wait = wait;
		enemy.GetComponent<UISprite>().spriteName = "enemy_" + mst.imageId + "_1";
		enemy.gameObject.SetActive(true);
		return enemy;
	}

	/// <summary>The status icon of each lane sends its own.</summary>
	public void TouchPlayer1()
	{
		TouchPlayer(players[0]);
	}

	public void TouchPlayer2()
	{
		TouchPlayer(players[1]);
	}

	public void TouchPlayer3()
	{
		TouchPlayer(players[2]);
	}

	public void TouchPlayer4()
	{
		TouchPlayer(players[3]);
	}

	public void TouchPlayer5()
	{
		TouchPlayer(players[4]);
	}

	/// <summary>
	/// A resting unit goes to the field. A unit on the field is chosen and shows its range; touched
	/// again it is called back to rest, and touching another unit swaps their lanes.
	/// </summary>
	void TouchPlayer(PlayerBase player)
	{
		if (stop || player.deathFlag || player.moveAnimationFlag || player.currentStatus == 1)
		{
			return;
		}
		if (chosen != null && chosen.deathFlag)
		{
			chosen = null;
		}
		if (chosen == null)
		{
			if (player.currentStatus == (int)PlayerBase.STATUS.stay)
			{
				player.currentStatus = 2;
			}
			else
			{
				chosen = player;
				player.ShowRange();
			}
			return;
		}

		chosen.HidenRange();
		if (chosen == player)
		{
			player.currentStatus = 1;
			player.MoveBack();
		}
		else if (!chosen.moveAnimationFlag)
		{
			chosen.MoveSource(player.line);
			player.MoveDestination(chosen.line);
			chosen.MoveAnimation();
			player.MoveAnimation();
		}
		chosen = null;
	}

	public void RecoverAnimation(GameObject target, string recover)
	{
		DamageLabelMove label = FreeLabel();
		if (label != null)
		{
			label.RecoverAnimetionStart(target, recover);
		}
	}

	public void DamageAnimation(GameObject target, string damage)
	{
		DamageLabelMove label = FreeLabel();
		if (label != null)
		{
			label.AnimetionStart(target, damage, false);
		}
	}

	public void DamageAnimationEnemy(GameObject target, string damage)
	{
		DamageLabelMove label = FreeLabel();
		if (label != null)
		{
			label.AnimetionStart(target, damage, true);
		}
	}

	DamageLabelMove FreeLabel()
	{
		for (int i = 0; i < damageLabels.Count; i++)
		{
			if (!damageLabels[i].playflag)
			{
				return damageLabels[i];
			}
		}
		return null;
	}

	public void EffectAnimation(GameObject target, int imageId, bool magicFlag)
	{
		EffectAnimation effect = FreeEffect();
		if (effect != null)
		{
			effect.Play(target, imageId, magicFlag);
		}
	}

	public void EffectAnimationEnemy(GameObject target, int imageId, bool magicFlag)
	{
		EffectAnimation effect = FreeEffect();
		if (effect != null)
		{
			effect.PlayEnemy(target, imageId, magicFlag);
		}
	}

	EffectAnimation FreeEffect()
	{
		for (int i = 0; i < effects.Count; i++)
		{
			if (!effects[i].gameObject.activeSelf)
			{
				return effects[i];
			}
		}
		return null;
	}

	public void BulletAnimation(GameObject target, int line, int attack, int attackCount, int imageId, int speed, int knockBack)
	{
		for (int i = 0; i < bullets.Count; i++)
		{
			if (!bullets[i].playflag)
			{
				bullets[i].AnimetionStart(target, line, attack, attackCount, imageId, speed, knockBack);
				return;
			}
		}
	}

	/// <summary>
	/// Once a fight: it stops and the continue window shows the continue points.
	/// </summary>
	public void ContinuwWindowOpen()
	{
		if (continueFlag || endFlag)
		{
			return;
		}
		continueFlag = true;
		stop = true;
		if (chosen != null)
		{
			chosen.HidenRange();
			chosen = null;
		}
		continueLabel.text = "x" + SaveData.instance.data.continuePoint;
		continueWindow.Open();
		MainManager.instance.PlaySound(MainManager.SoundType.GameOver);
	}

	/// <summary>
	/// The continue window's button: a continue point is spent, or with none the Soul shop sells a
	/// continue ticket, whose purchase comes back here.
	/// </summary>
	void ContinueButton()
	{
		if (SaveData.instance.data.continuePoint > 0)
		{
			SaveData.instance.data.continuePoint--;
			SaveData.instance.Save();
			Continue();
		}
		else
		{
			continueBuyButton.OpenBuyWindow();
		}
	}

	/// <summary>
	/// Every player is revived and the enemies pushed back; the defence count starts again. With no
	/// enemy left to fight (the last one's breach spent the defence) the stage is cleared.
	/// </summary>
	public void Continue()
	{
		continueWindow.Close();
		for (int i = 0; i < players.Count; i++)
		{
			players[i].Continue();
		}
		foreach (EnemyBase enemy in enemyTemplate.transform.parent.GetComponentsInChildren<EnemyBase>())
		{
			enemy.ContinueKnockBack();
		}
		defenceNumber = stage.gameover_count;
		continueFlag = false;
		stop = false;
		if (totalenemy <= 0)
		{
			GameClearAnimation();
		}
	}

	/// <summary>The continue window's give-up button: the result opens with nothing won.</summary>
	void GiveUp()
	{
		continueWindow.Close();
		endFlag = true;
		SaveData.instance.data.stageGameOverTotal++;
		SaveData.instance.Save();
		OpenResult(0, 0, 0, 0);
	}

	/// <summary>
	/// Once a fight: stars by difficulty (Easy 1, Normal 2, Hard 3) are saved when higher, with the
	/// clear count; a first three stars gives a Soul point. A special stage (1000 and up) starts its
	/// cooldown or grants its new unit instead.
	/// </summary>
	public void GameClearAnimation()
	{
		if (endFlag)
		{
			return;
		}
		endFlag = true;
		stop = true;
		continueWindow.Close();
		MainManager.instance.SetBGM(MainManager.BgmType.BgmClear);
		MainManager.instance.PlaySound(MainManager.SoundType.StageClear);

		int stageNum = WorldManager.GetStageNumber();
		int stars = (int)difficult + 1;
		int prevStars = stars;
		int coin = stage.getmony_easy;
		int exp = stage.getexp_easy;
		if (difficult == Difficult.Normal)
		{
			coin = stage.getmony_normal;
			exp = stage.getexp_normal;
		}
		else if (difficult == Difficult.Hard)
		{
			coin = stage.getmony_hard;
			exp = stage.getexp_hard;
		}
		SaveData.instance.data.stageClearTotal++;

		if (stageNum < 1000)
		{
			List<int> stageStars = WorldManager.GetStageStars();
			while (stageStars.Count < stageNum)
			{
				stageStars.Add(0);
			}
			prevStars = stageStars[stageNum - 1];
			// The stage past the play lock stays locked, so no motion opens it.
			nextStageMotion = prevStars == 0 && stageNum < WorldManager.GetStageTotal()
				&& (WorldManager.worldMode == WorldManager.Mode.Difficult || stageNum < SaveData.instance.data.playLockStage);
			if (stars > prevStars)
			{
				stageStars[stageNum - 1] = stars;
				SaveData.instance.StageSave(WorldManager.worldMode == WorldManager.Mode.Difficult ? 1 : 0, stageNum, stars);
			}
			if (stars == 3 && prevStars < 3)
			{
				SaveData.instance.data.diamondPoint++;
				resultWindow.getDiamondFlag = true;
			}
		}
		else
		{
			PlayerPrefs.SetInt("Stage_" + stageNum + "Clear", 1);
			// As the map's icons: 1001 and 1004 are gold, 1002 and 1005 exp, the others a new job.
			switch (stageNum)
			{
			case 1001:
			case 1004:
				SaveData.instance.data.playLockTimerCoin = SaveData.playLockTime;
				SaveData.instance.data.countCoin++;
				break;
			case 1002:
			case 1005:
				SaveData.instance.data.playLockTimerExp = SaveData.playLockTime;
				SaveData.instance.data.countExp++;
				break;
			default:
				int unitId = stageNum == 1003 ? 7 : stageNum == 1006 ? 10 : 6;
				if (SaveData.instance.oRMAccess.GetUnitMaxLevel(unitId) <= 0)
				{
					SaveData.instance.oRMAccess.InsertUnit(unitId);
					SaveData.instance.data.countUnit++;
					resultWindow.getNewCharactoreFlag = true;
				}
				break;
			}
		}
		SaveData.instance.Save();
		OpenResult(coin, exp, stars, prevStars);
	}

	/// <summary>The result gets the coins, the exp, the five units with their exp tables and the stars.</summary>
	void OpenResult(int coin, int exp, int stars, int prevStars)
	{
		resultWindow.getCoin = coin;
		resultWindow.getExp = exp;
		resultWindow.player1 = deck[0];
		resultWindow.player2 = deck[1];
		resultWindow.player3 = deck[2];
		resultWindow.player4 = deck[3];
		resultWindow.player5 = deck[4];
		resultWindow.player1ExpTable = SaveData.instance.oRMAccessMst.GetUnitExpTable(deck[0].unit_id);
		resultWindow.player2ExpTable = SaveData.instance.oRMAccessMst.GetUnitExpTable(deck[1].unit_id);
		resultWindow.player3ExpTable = SaveData.instance.oRMAccessMst.GetUnitExpTable(deck[2].unit_id);
		resultWindow.player4ExpTable = SaveData.instance.oRMAccessMst.GetUnitExpTable(deck[3].unit_id);
		resultWindow.player5ExpTable = SaveData.instance.oRMAccessMst.GetUnitExpTable(deck[4].unit_id);
		resultWindow.player1_Image_Id = players[0].imageId;
		resultWindow.player2_Image_Id = players[1].imageId;
		resultWindow.player3_Image_Id = players[2].imageId;
		resultWindow.player4_Image_Id = players[3].imageId;
		resultWindow.player5_Image_Id = players[4].imageId;
		resultWindow.player1_rank = players[0].rank;
		resultWindow.player2_rank = players[1].rank;
		resultWindow.player3_rank = players[2].rank;
		resultWindow.player4_rank = players[3].rank;
		resultWindow.player5_rank = players[4].rank;
		resultWindow.Open();
		starManager.InitStar(stars, prevStars);
	}

	/// <summary>The result's retry button: back to the map to play again.</summary>
	void BackToMap()
	{
		if (nextStageMotion)
		{
			WorldManager.SetStageNumber(WorldManager.GetStageNumber() + 1);
			StageSelectManager.SetNextStageMotion();
		}
		SceneManager2.instance.Load("StageSelect000");
	}
}
