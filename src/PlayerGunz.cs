/*
 * Drives a hero that shoots a bullet straight up its lane, as a per-frame state machine run from
 * Update. Three flags choose each frame's step: attackflag runs AttackAnimation (the bullet in
 * flight), attackmoveflag runs AttackMove (the firing wind-up), and attackmoveEndflag runs
 * AttackJudge (cooldown and target check). AttackJudge hands a found enemy to the inherited
 * AttackMotionMove. AttackMove launches the bullet and sets attackflag. A hit, or the bullet
 * reaching moveY, sets attackmoveEndflag again. Damage draws attack and crit bonuses from lane
 * allies in GameSystem.instance.spPlayers.
 */
using System;
using UnityEngine;

public class PlayerGunz : PlayerBase
{
		private float recoverTime = 0f;
	
		void Update()
		{
				IconUpdate();
				// The layer is set back to Player every frame, before the stop check, so it holds
				// even while the game is paused.
				this.gameObject.layer = LayerMask.NameToLayer("Player");
			
				if(GameSystem.instance.stop == true)
				{
						return;
				}
			
				//stay
				if(currentStatus == (int)STATUS.stay && deathFlag == false)
				{
						// While staying, the hero is hidden and heals a twentieth of hitPointMax
						// every 3 seconds (hitPointMax 400 heals 20). Any shot in progress is
						// cancelled, so the hero starts from AttackJudge when it returns.
						sprite.alpha = 0;
						stayTime += Time.deltaTime;
						if(stayTime >= 3)
						{
								stayTime = 0f;
								Recover(hitPointMax / 20);
						}
						attackflag = false;
						attackmoveflag = false;
						attackmoveEndflag = true;
						bullet.SetActive(false);
						return;
				}
				//battle
				else if(currentStatus == (int)STATUS.battle)
				{
						// Battle status leaves the hero half transparent with its collider off,
						// and returning skips the restore below.
						sprite.alpha = 0.5f;
						collider.enabled = false;
						return;
				}
				//death
				else if(currentStatus == (int)STATUS.death || currentStatus == (int)STATUS.deathLong)
				{
						return;
				}
				// This is reached only in active statuses, so the collider and alpha that stay and
				// battle changed are restored here each frame.
				collider.enabled = true;
				sprite.alpha = 1;
				//attack
				if(deathFlag == false && attackflag == true)
				{
						AttackAnimation();
				}
				//attackmove
				else if(deathFlag == false && attackmoveflag == true)
				{
						AttackMove();
				}
				//move
				else if(attackmoveEndflag == true)
				{
						AttackJudge();
				}
		}
	
		protected void AttackJudge()
		{
				if(deathFlag == true)
				{
						return;
				}
				if(moveAnimationFlag == true)
				{
						return;
				}
				// attackspeed is in milliseconds while attackTime gathers seconds, so attackspeed
				// 1500 allows a shot 1.5 s after AttackMotionMoveEnd last zeroed attackTime.
				attackTime += Time.deltaTime;
				time += Time.deltaTime;
				if(attackTime >= attackspeed / 1000f)
				{
						RaycastHit hit;
						// Only an enemy-layer collider within raydistanceAttack straight up starts
						// an attack. Otherwise the idle animation plays on every frame once the
						// cooldown has passed.
						if(Physics.Raycast(this.transform.position, Vector3.up, out hit, raydistanceAttack, layerMaskEnemy))
						{
								AttackMotionMove(hit.collider.gameObject);
						}
						else
						{
								DefaltAnimation();
						}
				}
		}
	
		protected void AttackMove()
		{
				// time runs on from AttackJudge: frame 4 shows up to 0.1 s, frame 5 up to 0.3 s
				// and the effect sprite up to 0.4 s, and then the bullet fires.
				time += Time.deltaTime;
				if(time <= 0.1f)
				{
						sprite.spriteName = "player_" + imageId + "_4";
				}
				else if(time <= 0.3f)
				{
						sprite.spriteName = "player_" + imageId + "_5";
				}
				else if(time <= 0.4f)
				{
						effectSprite.gameObject.SetActive(true);
				}
				else if(time >= 0.4f)
				{
						bullet.transform.localPosition = this.transform.localPosition;
						bullet.SetActive(true);
						effectSprite.gameObject.SetActive(false);
						AttackMotionMoveEnd();
				}
		}
	
		protected void AttackMotionMoveEnd()
		{
				// Zeroing attackTime makes the next cooldown count from the shot, and attackflag
				// true sends the following frames to AttackAnimation.
				attackTime = 0;
				attackflag = true;
				attackmoveEndflag = true;
		}
	
		protected void AttackAnimation()
		{
				// Clearing both flags keeps Update in AttackAnimation until a hit or the moveY
				// limit clears attackflag.
				attackmoveEndflag = false;
				attackmoveflag = false;
				time += Time.deltaTime;
				// The bullet moves 8 units a frame until it reaches moveY; there it is hidden and the
				// hero judges again, as after a hit.
				if(moveY > bullet.transform.localPosition.y)
				{
						bullet.transform.localPosition += Vector3.up * 8;
						// This ray only tests whether any enemy is within raydistance of the
						// bullet. RaycastAll below then gathers every enemy on that stretch, so
						// one bullet can damage several.
						if(Physics.Raycast(bullet.transform.position, Vector3.up, raydistance, layerMaskEnemy))
						{
								time = 0;
								attackTime = 0;
								effectSprite.gameObject.SetActive(false);
								RaycastHit[] hitArray = Physics.RaycastAll(bullet.transform.position, Vector3.up, raydistance, layerMaskEnemy);
								// Base crit chance is 5 and the attack bonus 0, counted afresh for
								// each hit. Allies of sptype 7 in the same lane in status 2 add their
								// sp to the crit chance.
								spcritical = 5;
								spat = 0;
								if(hitArray != null)
								{
										attackflag = false;
										attackmoveEndflag = true;
										bullet.SetActive(false);
										// sptype 2/9 allies in the lane add their bonus to spat.
										for(int i = 0; i < GameSystem.instance.spPlayers.Count; i++)
										{
												if(GameSystem.instance.spPlayers[i].sptype == 2 && GameSystem.instance.spPlayers[i].currentStatus == 2
													 || GameSystem.instance.spPlayers[i].sptype == 9 && GameSystem.instance.spPlayers[i].currentStatus == 2)
												{
														if(GameSystem.instance.spPlayers[i].line == line)
														{
																spat += GameSystem.instance.spPlayers[i].sptype == 2 ? GameSystem.instance.spPlayers[i].sp2 : GameSystem.instance.spPlayers[i].sp;
														}
												}
										}
										// Example: attack 100 with spat 50 gives 100 × 1.5 = 150,
										// and a critical makes it 225.
										int damageValue = (int)(attack * ((float)spat * 0.01f + 1f));
										for(int i = 0; i < GameSystem.instance.spPlayers.Count; i++)
										{
												if(GameSystem.instance.spPlayers[i].sptype == 7 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
												{
														spcritical += GameSystem.instance.spPlayers[i].sp;
												}
										}
										bool critical = false;
										// Range(0, 101) yields 0 to 100, so spcritical 5 passes on
										// 6 of 101 values. The single roll covers every enemy this
										// bullet hits.
										if(UnityEngine.Random.Range(0, 101) <= spcritical)
										{
												damageValue = (int)(damageValue * 1.5f);
												critical = true;
										}
										for(int i = 0; i < hitArray.Length; i++)
										{
												EnemyBase enemy = hitArray[i].collider.gameObject.GetComponent<EnemyBase>();
												if(enemy != null)
												{
														enemy.Damage(damageValue, knockback, attackcount, imageId, false, 3, critical);
														// Slow and wound are rolled for each enemy and pass
														// on values 0 to 20, 21 of 101. Their strength is sp
														// × 0.001, so sp 200 gives 0.2.
														if(sptype == 4)
														{
																if(UnityEngine.Random.Range(0, 101) <= 20)
																{
																		enemy.SpeedDown(sp * 0.001f);
																}
														}
														if(sptype == 8)
														{
																if(UnityEngine.Random.Range(0, 101) <= 20)
																{
																		enemy.Wound(sp * 0.001f);
																}
														}
												}
										}
								}
						}
				}
				else
				{
						attackflag = false;
						attackmoveEndflag = true;
						bullet.SetActive(false);
				}
		}
}
