/*
 * Drives a hero that attacks with a cast along its lane. After the cooldown it looks for an enemy
 * straight up, and AttackMove checks that the hero is still below moveY. AttackAnimation then
 * plays the cast frames for 0.5 s and damages every enemy on the ray. Update dispatches on
 * attackflag, attackmoveflag and attackmoveEndflag, and GameSystem.instance.playerStop blocks new
 * attacks. Lane allies in spPlayers add damage and crit bonuses.
 */
using System;
using UnityEngine;

public class PlayerMagic : PlayerBase
{
		private float recoverTime = 0f;
	
		void Update()
		{
				IconUpdate();
				this.gameObject.layer = LayerMask.NameToLayer("Player");
			
				if(GameSystem.instance.stop == true)
				{
						return;
				}
			
				//stay
				if(currentStatus == (int)STATUS.stay && deathFlag == false)
				{
						sprite.alpha = 0;
						stayTime += Time.deltaTime;
						if(stayTime >= 3)
						{
								stayTime = 0f;
								Recover(hitPointMax / 20);
						}
						return;
				}
				//battle
				else if(currentStatus == (int)STATUS.battle)
				{
						sprite.alpha = 0.5f;
						collider.enabled = false;
						return;
				}
				//death
				else if(currentStatus == (int)STATUS.death || currentStatus == (int)STATUS.deathLong)
				{
						return;
				}
				sprite.alpha = 1;
				collider.enabled = true;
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
				attackTime += Time.deltaTime;
				time += Time.deltaTime;
				if(attackTime >= attackspeed / 1000f)
				{
						RaycastHit hit;
						// While playerStop is set, the hero idles even with an enemy in range.
						// attackTime keeps growing meanwhile, so the hero can act at once when the
						// flag clears.
						if(!GameSystem.instance.playerStop && Physics.Raycast(this.transform.position, Vector3.up, out hit, raydistanceAttack, layerMaskEnemy))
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
				// An attack only begins while the hero's local y is below moveY. Otherwise both
				// attack flags drop and AttackMotionBack sends Update back to AttackJudge.
				if(moveY > this.transform.localPosition.y)
				{
						AttackMotionMoveEnd();
				}
				else
				{
						attackflag = false;
						attackmoveflag = false;
						AttackMotionBack();
				}
		}
	
		protected void AttackAnimation()
		{
				attackmoveEndflag = false;
				time += Time.deltaTime;
				// Frame 4 shows up to 0.1 s, frame 5 up to 0.3 s and the effect sprite up to 0.5
				// s, and the cast resolves on the first frame past 0.5 s.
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
						time = 0;
						attackTime = 0;
						AttackMotionBack();
						effectSprite.gameObject.SetActive(false);
						// The ray starts at the hero and reaches raydistanceAttack, so every
						// enemy-layer collider within range takes the same hit.
						RaycastHit[] hitArray = Physics.RaycastAll(this.transform.position, Vector3.up, raydistanceAttack, layerMaskEnemy);
						spcritical = 5;
						spat = 0;
						if(hitArray != null)
						{
								for(int i = 0; i < GameSystem.instance.spPlayers.Count; i++)
								{
										if(GameSystem.instance.spPlayers[i].sptype == 2 && GameSystem.instance.spPlayers[i].currentStatus == 2
											 || GameSystem.instance.spPlayers[i].sptype == 9 && GameSystem.instance.spPlayers[i].currentStatus == 2)
										{
												if(GameSystem.instance.spPlayers[i].line == line)
												{
														// spat is counted afresh for each cast from the
														// sptype 2/9 lane allies.
														spat += GameSystem.instance.spPlayers[i].sptype == 2 ? GameSystem.instance.spPlayers[i].sp2 : GameSystem.instance.spPlayers[i].sp;
												}
										}
								}
								// Example: attack 120 with spat 50 gives 180, and a critical makes
								// it 270. A critical happens when Range(0, 101) returns a value no
								// higher than spcritical.
								int damageValue = (int)(attack * ((float)spat * 0.01f + 1f));
								for(int i = 0; i < GameSystem.instance.spPlayers.Count; i++)
								{
										if(GameSystem.instance.spPlayers[i].sptype == 7 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
										{
												spcritical += GameSystem.instance.spPlayers[i].sp;
										}
								}
								bool critical = false;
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
												// Slow and wound each pass on 21 of 101 values, with
												// strength sp × 0.001.
												enemy.Damage(damageValue, knockback, attackcount, imageId, true, 2, critical);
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
	
		protected void AttackMotionBack()
		{
				attackmoveEndflag = true;
		}
}
