/*
 * A player unit that replaces the attack cycle and adds lane healing. The base members aren't
 * virtual, so these methods hide them, and calls made from this class's Update bind to the
 * versions declared here. The strike scans from the unit's own position, adds an effect phase up
 * to 0.5 s, skips the range recheck during the lunge, and reopens scanning without the base reset
 * of attackTime. Every 5 s of active, living, unpaused time it heals by sp each living status-2
 * entry of GameSystem.instance.players on its lane.
 */
using UnityEngine;

public class PlayerBonze : PlayerBase
{

	/// <summary>
	/// Seconds toward the next heal; it only advances on frames that reach the healing block in
	/// Update.
	/// </summary>
	private float recoverTime;

	private void Update ()
	{
		IconUpdate ();
		this.gameObject.layer = LayerMask.NameToLayer("Player");

		if(GameSystem.instance.stop)
		{
			return;
		}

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
		sprite.alpha = 1f;
		collider.enabled = true;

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
			AttackJudge();
		}

		if(GameSystem.instance.stop)
		{
			return;
		}

		if(GameSystem.instance.playerStop)
		{
			return;
		}
		
		if(deathFlag)
		{
			return;
		}
		
		recoverTime += Time.deltaTime;
		
		if(recoverTime >= 5)
		{
			recoverTime = 0;
			
			//回復計算 -->
			if(line - 1 >= 0)
			{
				for (int i = 0; i < GameSystem.instance.players.Count; i++) 
				{
					if(GameSystem.instance.players[i].line == line && GameSystem.instance.players[i].currentStatus == 2 && !GameSystem.instance.players[i].deathFlag)
					{
						GameSystem.instance.players[i].Recover(sp);
					}
				}
			}
		}
	}

	//突撃攻撃判定 前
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

			// Unlike the base scan, the ray starts at the unit's own position, and AttackAnimation
			// below casts from the same point.
			if(!GameSystem.instance.playerStop && Physics.Raycast(this.transform.position, Vector3.up, out hit, raydistanceAttack, layerMaskEnemy))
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

		// Only the stop point is checked here, not whether an enemy is still in range.
		if(moveY > this.transform.localPosition.y)
		{
			AttackMotionMoveEnd();
		}
		else
		{
			
			this.attackflag = false;
			this.attackmoveflag = false;

			AttackMotionBack();
		}
	}

	/// <summary>
	/// Same frames as the base strike, then the effect sprite shows from 0.3 to 0.5 s, and the
	/// strike resolves at 0.5 s and hides it again.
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
		else if(time <= 0.5f)
		{
			effectSprite.gameObject.SetActive(true);
		}
		else if(time >= 0.5f)
		{
			attackflag = false;
			attackmoveflag = false;

			time = 0f;
			attackTime = 0f;

			AttackMotionBack();

			this.effectSprite.gameObject.SetActive(false);

			//攻撃処理
			RaycastHit[] hit = Physics.RaycastAll(this.transform.position, Vector3.up, raydistanceAttack, layerMaskEnemy);
			this.spcritical = 5;
			this.spat = 0;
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
				
				int attack = (int)((float)this.attack * (this.spat * 0.01f + 1));
				
				for (int i = 0; i < GameSystem.instance.spPlayers.Count; i++) 
				{
					if(GameSystem.instance.spPlayers[i].sptype == 7 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
					{
						this.spcritical += GameSystem.instance.spPlayers[i].sp;
					}
				}
				bool criticalflag = false;
				
				if(Random.Range(0, 101) <= spcritical)
				{
					attack = (int)(attack * 1.5);
					criticalflag = true;
				}
				
				for (int i = 0; i < hit.Length; i++) 
				{
					EnemyBase enemy = hit[i].collider.gameObject.GetComponent<EnemyBase>();
					if(enemy != null)
					{
						// Same damage formula as the base strike; only the fifth and sixth
						// arguments differ, true and 2.
						enemy.Damage(attack, knockback, attackcount, imageId, true, 2, criticalflag);
						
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
				// <-- 攻撃力計算

			}
		}
	}

	//突撃攻撃判定 後処理
	protected void AttackMotionBack()
	{
		// Reopens scanning without the tween or the attackTime reset of the base version;
		// AttackAnimation zeroes attackTime before calling this.
		attackmoveEndflag = true;
	}
}
