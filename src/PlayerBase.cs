/*
 * Drives one player unit on a lane-based field. Init sizes its sprites and attack reach from
 * imageId and attacktype, and Update then runs a per-frame state machine keyed on currentStatus
 * and a set of flags. In the active status the unit waits out its attack interval in AttackJudge,
 * raycasts upward for enemies, marks a target in AttackMotionMove, confirms it in AttackMove, and
 * plays and resolves the strike in AttackAnimation before MoveAttackAnimationEnd reopens scanning.
 * Attack, critical and defence bonuses are summed afresh from GameSystem.instance.spPlayers on
 * each strike, hit and icon refresh, matched by lane, while lane changes, retreat and knockback
 * run as iTween tweens whose completion callbacks clear the matching flags.
 */
using UnityEngine;

public class PlayerBase : MonoBehaviour
{

	public UISprite gauge;
	public UISprite icon;
	
	public bool deathFlag;

	public bool moveflag;
	public bool moveSourceflag;

	public GameObject status;
	public GameObject switchobj;

	public int line;
	public int num;
	public int moveline;
	public GameObject distance;
	public EffectAnimation effectAnimation;
	public GameObject AttackUp;
	public GameObject CriticalUp;
	public GameObject DamageCutUp;
	public GameObject DefenceUp;

	public UISprite AttacRangeSprite;
	public UISprite AttacRangeSpriteRight;
	public UISprite AttacRangeSpriteLeft;
	public UISprite effectSprite;

	/// <summary>
	/// Picks every sprite name built in this class, as "player_" + imageId + a suffix, and the
	/// effect layout chosen in Init.
	/// </summary>
	[HideInInspector]
	public int imageId = 1;
	public GameObject bullet;
	public int rank;
	public UISprite rankSprite;


	[HideInInspector]
	public int hitPointMax;
	[HideInInspector]
	public int hitPoint;
	[HideInInspector]
	public int attack;
	[HideInInspector]
	public int attackcount;
	[HideInInspector]
	public int speed;
	[HideInInspector]
	public int attackspeed;
	[HideInInspector]
	public int knockback;
	[HideInInspector]
	public int attacktype;
	[HideInInspector]
	public int sptype;
	[HideInInspector]
	public int sp;
	[HideInInspector]
	public int sp2;
	[HideInInspector]
	public int range;


	/// <summary>
	/// Local y the unit must stay below for the lunge to go on: the target's local y minus 20, set
	/// in AttackMotionMove and tested in AttackMove.
	/// </summary>
	protected float moveY;

	/// <summary>
	/// Bonus totals in percent, rebuilt from the lane's buffers on each use: spdf in Damage, spat
	/// and spcritical in AttackAnimation.
	/// </summary>
	protected int		spdf;
	protected int		spat;
	protected int		spdamage;
	protected int		spcritical;

	public UISprite sprite;
	/// <summary>
	/// attackflag selects AttackAnimation in Update and outranks attackmoveflag, which selects
	/// AttackMove; attackmoveEndflag gates AttackJudge and starts true so a fresh unit can scan on
	/// its first active frame.
	/// </summary>
	protected bool attackflag;
	public bool moveAnimationFlag;
	protected bool attackmoveflag;
	protected bool attackmoveEndflag = true;

	/// <summary>
	/// Animation clock shared by the idle loop and the attack frames; AttackMotionMove zeroes it so
	/// each strike starts on frame 4.
	/// </summary>
	protected float time;
	public float stayTime;

	/// <summary>
	/// 敵攻撃距離
	/// </summary>
	public float raydistance;
	/// <summary>
	/// Length of the enemy scan ray, set in Init as raydistance times the attack height.
	/// </summary>
	protected float raydistanceAttack;

	protected GameObject target;

	// Named values of currentStatus; 2 (the attack cycle) has no name.
	public enum STATUS { stay = 0, battle = 1, death = 3, deathLong = 4 }
	public int currentStatus;
	public BoxCollider collider;

	/// <summary>
	/// Seconds since the last strike or reset, compared against attackspeed in milliseconds; a
	/// knockback also zeroes it.
	/// </summary>
	protected float attackTime;

	/// <summary>
	/// Bit mask with only the Enemy layer set, so the scans here ignore every other layer.
	/// </summary>
	protected int layerMaskEnemy;

	/// <summary>
	/// Must run after imageId, attacktype and rank are set and before the first active Update,
	/// since the sprite reference and ray length used there come from here.
	/// </summary>
	public void Init()
	{
		int attackHeight = 0;
		int attackWidth = 0;

		effectSprite.spriteName = "player_" + imageId + "_effect";

		// Takes the child named Bullet under this unit's parent; if there is none, the .gameObject
		// access throws.
		bullet = transform.transform.parent.FindChild("Bullet").gameObject;

		bullet.transform.GetComponent<UISprite>().spriteName = "player_" + imageId + "_bullet";

		// Only these imageIds get a custom effect position and size; any other keeps the sprite's
		// existing layout.
		switch(imageId)
		{
		case 3:
			effectSprite.transform.localPosition = new Vector3(0, 46, 0);
			effectSprite.height = 80;
			effectSprite.width = 80;
			break;
		case 4:
			effectSprite.transform.localPosition = new Vector3(2, -54, 0);
			effectSprite.width = 128;
			effectSprite.height = 30;
			break;
		case 9:
			effectSprite.transform.localPosition = new Vector3(0, 53, 0);
			effectSprite.height = 378;
			effectSprite.width = 272;
			break;
		case 13:
			effectSprite.transform.localPosition = new Vector3(0, 0, 0);
			effectSprite.height = 128;
			effectSprite.width = 128;
			break;
		case 14:
			effectSprite.transform.localPosition = new Vector3(0, 0, 0);
			effectSprite.height = 128;
			effectSprite.width = 128;
			
			break;
		case 15:
			effectSprite.transform.localPosition = new Vector3(23, 35, 0);
			effectSprite.height = 128;
			effectSprite.width = 128;
			break;
		}

		// attackHeight is the reach in steps and attackWidth the upward shift of the side range
		// sprites; an attacktype not listed leaves both at 0, giving a zero-length scan ray and a
		// range sprite 55 high.
		switch(attacktype)
		{
		case 1:
			attackHeight = 2;
			break;
		case 2:
			attackHeight = 3;
			break;
		case 3:
			attackHeight = 4;
			break;
		case 4:
			attackHeight = 5;
			break;
		case 5:
			attackHeight = 6; 
			break;
		case 6:
			attackHeight = 3; 
			break;
		case 7:
			attackHeight = 3;
			break;
		case 8:
			attackHeight = 6; 
			break;
		case 9:
			attackHeight = 2;
			attackWidth = 1;

			AttacRangeSpriteRight.gameObject.SetActive(true);
			AttacRangeSpriteLeft.gameObject.SetActive(true);
				
			// These shifts add to the current position, so each further Init call moves the side
			// sprites up again.
			AttacRangeSpriteRight.transform.localPosition += Vector3.up * (50.75f * attackWidth);
			AttacRangeSpriteLeft.transform.localPosition += Vector3.up * (50.75f * attackWidth);
			break;
		case 10:
			attackHeight = 6; 
			break;
		case 11:
			attackHeight = 4; 
			attackWidth = 4;

			AttacRangeSpriteRight.gameObject.SetActive(true);
			AttacRangeSpriteLeft.gameObject.SetActive(true);
			
			AttacRangeSpriteRight.transform.localPosition += Vector3.up * (50.75f * attackWidth);
			AttacRangeSpriteLeft.transform.localPosition += Vector3.up * (50.75f * attackWidth);
			break;
		case 12:
			attackHeight = 3;
			attackWidth = 1;

			AttacRangeSpriteRight.gameObject.SetActive(true);
			AttacRangeSpriteLeft.gameObject.SetActive(true);
			
			AttacRangeSpriteRight.transform.localPosition += Vector3.up * (50.75f * attackWidth);
			AttacRangeSpriteLeft.transform.localPosition += Vector3.up * (50.75f * attackWidth);
			break;
		case 13:
			attackHeight = 5;
			attackWidth = 5;

			AttacRangeSpriteRight.gameObject.SetActive(true);
			AttacRangeSpriteLeft.gameObject.SetActive(true);

			AttacRangeSpriteRight.height += 51;
			AttacRangeSpriteLeft.height += 51;
			
			AttacRangeSpriteRight.transform.localPosition += Vector3.up * (50.75f * attackWidth);
			AttacRangeSpriteLeft.transform.localPosition += Vector3.up * (50.75f * attackWidth);
			break;
		case 14:
			attackHeight = 5;
			attackWidth = 2;

			AttacRangeSpriteRight.gameObject.SetActive(true);
			AttacRangeSpriteLeft.gameObject.SetActive(true);

			AttacRangeSpriteRight.width = 480;
			AttacRangeSpriteLeft.width = 480;
			
			AttacRangeSpriteRight.transform.localPosition += Vector3.up * (50.75f * attackWidth);
			AttacRangeSpriteLeft.transform.localPosition += Vector3.up * (50.75f * attackWidth);
			break;
		case 15:
			attackHeight = 8;
			break;
		}

		// One step is the world-space y gap from this unit to the distance marker divided by 24; a
		// gap of 2.4 gives 0.1 per step, and attacktype 3 (height 4) then gives a 0.4 scan ray.
		raydistance = (distance.transform.position.y - this.transform.position.y) / 24;
		raydistanceAttack = (distance.transform.position.y - this.transform.position.y) / 24 * attackHeight;

		sprite = this.GetComponent<UISprite>();

		// Each step is drawn 50.75 units tall on a base of 55, so height 4 gives 203 + 55 = 258.
		AttacRangeSprite.height = (int)(50.75f * attackHeight + 55f);

		if(rank == 0)
		{
			rankSprite.enabled = false;
		}
		else
		{
			rankSprite.enabled = true;
			rankSprite.spriteName = "rank_" + rank;
		}

		sprite.spriteName = "player_" + imageId + "_1";

		layerMaskEnemy = 1 << LayerMask.NameToLayer("Enemy");
	}

	protected void Update ()
	{
		IconUpdate ();
		// Reset every frame, so a layer change made anywhere else lasts at most one frame.
		this.gameObject.layer = LayerMask.NameToLayer("Player");

		if(GameSystem.instance.stop)
		{
			return;
		}

		// In reserve: invisible, and every 3 s it heals hitPointMax / 20 in integer division, so a
		// maximum of 100 heals 5 and a maximum under 20 heals nothing.
		if(this.currentStatus == (int)STATUS.stay && !this.deathFlag)
		{
			sprite.alpha = 0;

			stayTime += Time.deltaTime;

			if(stayTime >= 3)
			{
				stayTime = 0;
				Recover(hitPointMax / 20);
			}
			return;
		}
		else if(this.currentStatus == (int)STATUS.battle)
		{
			// With the collider off, raycasts pass through the unit while it is in this status.
			sprite.alpha = 0.5f;
			
			collider.enabled = false;
			return;
		}
		else if(this.currentStatus == (int)STATUS.death)
		{
			return;
		}
		else if(this.currentStatus == (int)STATUS.deathLong)
		{
			return;
		}
		// Reached for status 2 and any value without a branch above, including stay while
		// deathFlag is set.
		collider.enabled = true;
		sprite.alpha = 1f;

		// attackflag is tested first, so once AttackMotionMoveEnd sets it the strike plays even
		// though attackmoveflag stays true until the strike ends.
		if (!this.deathFlag && this.attackflag)
		{
			AttackAnimation();
		}
		else if(!this.deathFlag && this.attackmoveflag)
		{
			AttackMove();
		}
		else if(attackmoveEndflag)
		{
			AttackJudge ();
		}
	}

	/// <summary>
	/// Each loop stops at the first matching buffer with its icon on; every non-matching entry
	/// before that turns it off, so the icon ends on only if some entry matches, and an empty list
	/// leaves all four icons as they were. Buffers of sptype 2, 7 and 3 need this unit in status 2,
	/// while sptype 9 and 10 do not.
	/// </summary>
	protected void IconUpdate ()
	{
		for (int i = 0; i < GameSystem.instance.spPlayers.Count; i++) 
		{
			if((this.currentStatus == 2 && GameSystem.instance.spPlayers[i].sptype == 2 && GameSystem.instance.spPlayers[i].currentStatus == 2)||
			   (GameSystem.instance.spPlayers[i].sptype == 9 && GameSystem.instance.spPlayers[i].currentStatus == 2))
			{
				if(GameSystem.instance.spPlayers[i].line == line)
				{
					AttackUp.SetActive(true);
					break;
				}
			}
			
			AttackUp.SetActive(false);
		}

		for (int i = 0; i < GameSystem.instance.spPlayers.Count; i++) 
		{
			if(this.currentStatus == 2 && GameSystem.instance.spPlayers[i].sptype == 7 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
			{
				CriticalUp.SetActive(true);
				break;
			}
			
			CriticalUp.SetActive(false);
		}

		for (int i = 0; i < GameSystem.instance.spPlayers.Count; i++) 
		{
			if((this.currentStatus == 2 && GameSystem.instance.spPlayers[i].sptype == 2 && GameSystem.instance.spPlayers[i].currentStatus == 2)||
			   (GameSystem.instance.spPlayers[i].sptype == 10 && GameSystem.instance.spPlayers[i].currentStatus == 2))
			{
				if(GameSystem.instance.spPlayers[i].line == line)
				{
					DefenceUp.SetActive(true);
					break;
				}
			}
			
			DefenceUp.SetActive(false);
		}

		for (int i = 0; i < GameSystem.instance.spPlayers.Count; i++) 
		{
			if(this.currentStatus == 2 && GameSystem.instance.spPlayers[i].sptype == 3 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
			{
				DamageCutUp.SetActive(true);
				break;
			}
			
			DamageCutUp.SetActive(false);
		}
	}

	/// <summary>
	/// Idle loop of frames 1-2-3-2 in 0.3 s steps; past 1.2 s time resets and the loop starts again.
	/// </summary>
	protected void DefaltAnimation ()
	{
		if(time <= 0.3f)
		{
			sprite.spriteName = "player_" + imageId + "_1";
		}
		else if(time <= 0.6f)
		{
			sprite.spriteName = "player_" + imageId + "_2";
		}
		else if(time <= 0.9f)
		{
			sprite.spriteName = "player_" + imageId + "_3";
		}
		else if(time <= 1.2f)
		{
			sprite.spriteName = "player_" + imageId + "_2";
		}
		else
		{
			time = 0f;
		}

		//移動開始位置制限
		if(this.transform.localPosition.y < 130f)
		{
			// Here speed acts as local units per second; the climb stops at y 130, where the unit
			// is pinned.
			this.transform.localPosition += Vector3.up * (Time.deltaTime * speed);
		}
		else
		{
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, 130f, 0);
		}
	}

	/// <summary>
	/// Does nothing while attackmoveEndflag is false. Once attackTime reaches attackspeed / 1000
	/// (1500 gives 1.5 s) it is not reset here, so every later frame rescans until a hit, and the
	/// idle animation and climb advance only during that rescanning.
	/// </summary>
	protected void AttackJudge()
	{
		if(this.deathFlag)
		{
			return;
		}

		if(this.moveAnimationFlag)
		{
			return;
		}

		attackTime += Time.deltaTime;

		time += Time.deltaTime;

		if(attackTime >= attackspeed / 1000f)
		{
			RaycastHit hit;
			// Origin 0.06 below the unit, the same as the RaycastAll in AttackAnimation, so the
			// strike covers the segment that found the target; playerStop blocks new targets but
			// keeps the idle animation running.
			if(!GameSystem.instance.playerStop && Physics.Raycast(this.transform.position + Vector3.down * 0.06f, Vector3.up, out hit, raydistanceAttack, layerMaskEnemy))
			{
				AttackMotionMove(hit.collider.gameObject);
			}
			else
			{
				DefaltAnimation ();
			}

		}

	}

	//突撃攻撃移動
	protected void AttackMove()
	{
		// Past the stop point, or with the target dead or out of range, the lunge ends and scanning
		// resumes.
		if(moveY > this.transform.localPosition.y && Physics.Raycast(this.transform.position, Vector3.up, raydistanceAttack, layerMaskEnemy))
		{
			// Hands off to AttackAnimation; attackmoveflag stays set until the strike resolves.
			AttackMotionMoveEnd();
		}
		else
		{
			this.attackflag = false;
			this.attackmoveflag = false;

			MoveAttackAnimationEnd();
		}
	}

	/// <summary>
	/// Frame 4 for the first 0.1 s, frame 5 until 0.3 s, then the strike resolves once: flags and
	/// clocks reset, scanning reopens, and one damage value is computed and dealt to every enemy
	/// the ray crosses.
	/// </summary>
	protected void AttackAnimation()
	{
		attackmoveEndflag = false;

		time += Time.deltaTime;
		
		if(time <= 0.1f)
		{
			sprite.spriteName = "player_" + imageId + "_4";
		}
		else if(time <= 0.3f)
		{
			sprite.spriteName = "player_" + imageId + "_5";
		}
		else if(time >= 0.3f)
		{
			attackflag = false;
			attackmoveflag = false;

			time = 0f;
			attackTime = 0f;

			//アタック手概ポジションを調整する
			MoveAttackAnimationEnd();

			//攻撃処理
			RaycastHit[] hit = Physics.RaycastAll(this.transform.position + Vector3.down * 0.06f, Vector3.up, raydistanceAttack, layerMaskEnemy);

			// Base critical chance is 5 percent and the attack bonus 0, reset before each hit so lane
			// bonuses are added fresh.
			this.spcritical = 5;
			this.spat = 0;
			
			// RaycastAll returns an empty array when nothing is crossed; the rolls below then
			// still run but no enemy is damaged.
			if(hit != null)
			{
				//攻撃力計算 -->
				for (int i = 0; i < GameSystem.instance.spPlayers.Count; i++) 
				{
					if((GameSystem.instance.spPlayers[i].sptype == 2 && GameSystem.instance.spPlayers[i].currentStatus == 2)||
					   (GameSystem.instance.spPlayers[i].sptype == 9 && GameSystem.instance.spPlayers[i].currentStatus == 2))
					{
						if(GameSystem.instance.spPlayers[i].line == line)
						{
							this.spat += GameSystem.instance.spPlayers[i].sptype == 2 ? GameSystem.instance.spPlayers[i].sp2 : GameSystem.instance.spPlayers[i].sp;
						}
					}
				}

				// Attack bonus in percent: attack 100 with spat 50 gives (int)(100 * 1.5) = 150.
				int attack = (int)((float)this.attack * (this.spat * 0.01f + 1));
				
				for (int i = 0; i < GameSystem.instance.spPlayers.Count; i++) 
				{
					if(GameSystem.instance.spPlayers[i].sptype == 7 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
					{
						this.spcritical += GameSystem.instance.spPlayers[i].sp;
					}
				}

				bool criticalflag = false;
				
				// Random.Range with int bounds excludes the upper bound, so the roll is 0 to 100
				// and succeeds on spcritical + 1 of 101 values; a critical turns 150 into 225.
				if(Random.Range(0, 101) <= spcritical)
				{
					attack = (int)(attack * 1.5);
					criticalflag = true;
				}
				
				// <-- 攻撃力計算
				for (int i = 0; i < hit.Length; i++) 
				{
					EnemyBase enemy = hit[i].collider.gameObject.GetComponent<EnemyBase>();
					if(enemy != null)
					{
						enemy.Damage(attack, knockback, attackcount, imageId, false, 1, criticalflag);
						
						// Each enemy hit gets its own roll, which passes on 21 of 101 values; sp
						// is scaled by 0.001 before it is passed on.
						if(sptype == 4 && Random.Range(0, 101) <= 20)
						{
							enemy.SpeedDown(sp * 0.001f);
						}
						
						if(sptype == 8 && Random.Range(0, 101) <= 20)
						{
							enemy.Wound(sp * 0.001f);
						}
					}
				}
			}
		}
	}

	//突撃攻撃判定 前
	protected void AttackMotionMove(GameObject target)
	{
		
		// Starts the lunge; AttackMove takes over next frame because attackmoveflag outranks
		// AttackJudge in Update.
		time = 0f;
		
		attackmoveflag = true;

		moveY = target.transform.localPosition.y - 20f;

		this.target = target;
	}

	//突撃攻撃判定 後
	protected void AttackMotionMoveEnd()
	{
		attackTime = 0;
		attackflag = true;
	}

	//突撃攻撃判定 後処理
	protected void AttackMotionBack()
	{
		// Returns to local y -277 over 0.1 s; iTween then calls MoveAttackAnimationEnd on this
		// object by message, which lets AttackJudge run again.
		iTween.MoveTo(this.gameObject, iTween.Hash("y", -277, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.1f, "oncomplete", "MoveAttackAnimationEnd", "oncompleteTarget", this.gameObject));
	}

	
	//突撃攻撃判定　初期化
	protected void MoveAttackAnimationEnd()
	{
		// The only place in this class that sets attackmoveEndflag back to true.
		attackTime = 0f;
		attackmoveEndflag = true;
	}

	/// <summary>
	/// Returns to the status object's position; the duration is the vertical gap divided by speed,
	/// times 0.3, so a 300-unit gap at speed 100 takes 0.9 s, and MoveBackEnd then sets status
	/// stay.
	/// </summary>
	public void MoveBack()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("x", status.transform.localPosition.x, "y", status.transform.localPosition.y, "islocal", true, "easetype", iTween.EaseType.linear, "time", Mathf.Abs(status.transform.localPosition.y - this.transform.localPosition.y) / (float)speed * 0.3f, "oncomplete", "MoveBackEnd", "oncompleteTarget", this.gameObject));
	}

	protected void MoveBackEnd()
	{
		currentStatus = (int)STATUS.stay;
	}

	protected bool AttackRange()
	{
		return false;
	}

	//チェインムーヴ
	public void MoveSource(int line)
	{
		// Only records the move; MoveAnimation must be called to carry it out, and the source flag
		// chooses the shallower dip there.
		moveflag = true;
		moveline = line;
		moveSourceflag = true;
	}

	public void MoveDestination(int line)
	{
		moveflag = true;
		moveline = line;
		moveSourceflag = false;
	}

	/// <summary>
	/// Ignored while a move is running, and the flag also blocks AttackJudge until
	/// MoveAnimationEnd. Lane n maps to x = -120 + (n - 1) * 120, so lanes 1, 2 and 3 sit at -120,
	/// 0 and 120; the unit and its status object travel there in speed / 1000 s.
	/// </summary>
	public void MoveAnimation()
	{
		if(moveAnimationFlag)
		{
			return;
		}

		moveAnimationFlag = true;
		iTween.MoveTo(this.gameObject, iTween.Hash("x", (-120) + (moveline - 1) * 120, "islocal", true, "time", speed / 1000f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveAnimationEnd", "oncompleteTarget", this.gameObject));
		iTween.MoveTo(status, iTween.Hash("x", (-120) + (moveline - 1) * 120, "islocal", true, "time", speed / 1000f, "easetype", iTween.EaseType.linear));

		// The parent dips to y -40 for a source or -80 for a destination in half the time, then
		// MoveAnimationEndY brings it back to 22 in the other half.
		iTween.MoveTo(this.transform.parent.gameObject, iTween.Hash("y", moveSourceflag ? -40f : -80f, "islocal", true, "time", speed / 1000f / 2, "easetype", iTween.EaseType.linear, "oncomplete", "MoveAnimationEndY", "oncompleteTarget", this.gameObject));
	}

	public void MoveAnimationEndY()
	{
		iTween.MoveTo(this.transform.parent.gameObject, iTween.Hash("y", 22f, "islocal", true, "time", speed / 1000f / 2, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// line changes only here, so lane bonuses and icons still use the old lane for the whole
	/// tween.
	/// </summary>
	public void MoveAnimationEnd()
	{
		moveAnimationFlag = false;
		moveflag = false;
		line = moveline;
	}

	/// <summary>
	/// Clamps at the maximum: at 95 of 100, a heal of 10 gains 5. The popup shows only a positive
	/// amount, so a heal at full health shows nothing.
	/// </summary>
	public void Recover(int recover)
	{
		if(hitPoint + recover > hitPointMax)
		{
			recover = hitPointMax - hitPoint;
		}
		
		hitPoint += recover;
		
		this.gauge.fillAmount = (float)this.hitPoint / this.hitPointMax;
		if(recover > 0)
		{
			GameSystem.instance.RecoverAnimation(gameObject, recover.ToString());
		}
		
	}

	public void Damage(int damage, int attackcount, int damageimageId, bool magicflag, int knockback)
	{
		int attack = damage;
		// The defence bonus is counted afresh for each hit from the lane's buffers.
		this.spdf = 0;
		
		//攻撃力計算 -->
		for (int i = 0; i < GameSystem.instance.spPlayers.Count; i++) 
		{
			if((GameSystem.instance.spPlayers[i].sptype == 2 && GameSystem.instance.spPlayers[i].currentStatus == 2)||
			   (GameSystem.instance.spPlayers[i].sptype == 10 && GameSystem.instance.spPlayers[i].currentStatus == 2))
			{
				if(GameSystem.instance.spPlayers[i].line == line)
				{
					this.spdf += GameSystem.instance.spPlayers[i].sptype == 2 ? GameSystem.instance.spPlayers[i].sp2 : GameSystem.instance.spPlayers[i].sp;
				}
			}
		}
		
		for (int i = 0; i < GameSystem.instance.spPlayers.Count; i++) 
		{
			if(GameSystem.instance.spPlayers[i].sptype == 3 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
			{
				spdf += GameSystem.instance.spPlayers[i].sp;
			}
		}
		
		GameSystem.instance.EffectAnimation(this.gameObject, damageimageId, magicflag);
		
		// The defence cut uses this unit's own attack, integer-divided by 10 before the percent:
		// attack 55 with spdf 20 gives 5 * 0.2 = 1, so 30 incoming becomes 29.
		attack -= (int)(this.attack / 10 * (spdf * 0.01f));
		// spdamage then cuts a percentage of what remains; after both cuts each hit still deals at
		// least 1.
		attack -= (int)(attack * (spdamage * 0.01f));
		
		if(attack <= 0)
		{
			attack = 1;
		}
		this.hitPoint -= attack;
		
		// parts ends as the smaller of attackcount and attack, so 2 damage over 5 hits shows 1 and
		// 1, and an attackcount of 0 or less shows no popup.
		int remainder = 0;
		int parts = 0;
		
		// Splits the popup into as many parts as possible up to attackcount; for example 10 damage
		// over 3 hits shows 4 then 3 and 3, the first part taking the remainder.
		for (int i = attackcount; i > 0; i--) 
		{
			if(attack / i > 0)
			{
				parts = i;
				
				remainder = attack % i;
				break;
			}
		}
		
		for (int i = 0; i < parts; i++) 
		{
			if(i == 0 && remainder > 0)
				
			{
				GameSystem.instance.DamageAnimation(gameObject, (attack / parts + remainder).ToString());
			}
			else
			{
				GameSystem.instance.DamageAnimation(gameObject, (attack / parts).ToString());
			}
		}
		
		this.gauge.fillAmount = (float)this.hitPoint / this.hitPointMax;
		
		// A negative knockback counts as none; a surviving unit is pushed down that many local
		// units over 0.1 s and its attack timer restarts.
		if(knockback < 0)
		{
			knockback = 0;
		}
		
		// hitPoint may drop below zero; Death runs whenever it reaches 0 or less.
		if(this.hitPoint > 0)
		{
			if(knockback > 0)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("y", this.transform.localPosition.y - knockback, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.1f));
				attackTime = 0f;
			}
		}
		else
		{
			Death ();
		}
	}

	/// <summary>
	/// Hides the unit and parks it at local y -277, leaving hitPoint as it is; when every entry in
	/// GameSystem.instance.players has deathFlag set, the continue window opens.
	/// </summary>
	public void Death()
	{
		this.sprite.color = Color.gray;
		this.deathFlag = true;
		this.sprite.spriteName = "player_" + imageId + "_1";
		this.sprite.enabled = false;

		this.bullet.SetActive(false);
		
		this.effectSprite.gameObject.SetActive(false);

		this.gauge.fillAmount = 0;
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, -277f, 0);
		if(GameSystem.instance != null)
		{
			for (int i = 0; i < GameSystem.instance.players.Count; i++) 
			{
				if(!GameSystem.instance.players[i].deathFlag)
				{
					return ;
				}
			}

			GameSystem.instance.ContinuwWindowOpen();
		}
	}

	/// <summary>
	/// Half of hitPointMax, truncated, with the gauge set straight to 0.5; the unit is placed at y
	/// -290, below where Death parks it.
	/// </summary>
	public void Resurrection()
	{
		this.sprite.color = Color.white;
		this.deathFlag = false;
		this.sprite.enabled = true;

		this.hitPoint = (int)(this.hitPointMax * 0.5f);
		this.gauge.fillAmount = 0.5f;
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, -290, 0);
	}

	/// <summary>
	/// Full health and visible again; unlike Resurrection it leaves the position unchanged.
	/// </summary>
	public void Continue()
	{
		this.hitPoint = this.hitPointMax;
		this.deathFlag = false;
		this.sprite.enabled = true;
		this.sprite.color = Color.white;
		this.gauge.fillAmount = (float)this.hitPoint / this.hitPointMax;
		
	}

	public void ShowRange()
	{
		AttacRangeSprite.gameObject.SetActive(true);
	}

	public void HidenRange()
	{
		AttacRangeSprite.gameObject.SetActive(false);
	}
}
