/*
 * Drives a hero that fires a missile up its lane, using the same flag-driven steps as the other
 * heroes. AttackJudge waits out the cooldown and finds a target. AttackMove plays the launch
 * frames, plays the launch sound and fires the bullet. AttackAnimation flies it 8 units a frame
 * until it strikes or reaches moveY. While GameSystem.instance.playerStop is set, no new attack
 * starts. Damage and crit bonuses come from lane allies in spPlayers.
 */
using System;
using UnityEngine;

public class PlayerMissile : PlayerBase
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
						// Staying hides the hero, heals a twentieth of hitPointMax every 3 seconds
						// and cancels any missile in flight, so AttackJudge runs when the hero
						// returns.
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
						sprite.alpha = 0.5f;
						collider.enabled = false;
						return;
				}
				//death
				else if(currentStatus == (int)STATUS.death || currentStatus == (int)STATUS.deathLong)
				{
						return;
				}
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
				attackTime += Time.deltaTime;
				time += Time.deltaTime;
				// attackspeed is in milliseconds and attackTime in seconds, so attackspeed 2000
				// waits 2 s after the last launch.
				if(attackTime >= attackspeed / 1000f)
				{
						RaycastHit hit;
						// playerStop is checked first, and while it is set the idle animation
						// plays even with an enemy in range.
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
				// Frame 4 shows up to 0.1 s and frame 5 up to 0.3 s. Between 0.3 and 0.4 s nothing
				// changes, and from 0.4 s the missile launches.
				time += Time.deltaTime;
				if(time <= 0.1f)
				{
						sprite.spriteName = "player_" + imageId + "_4";
				}
				else if(time <= 0.3f)
				{
						sprite.spriteName = "player_" + imageId + "_5";
				}
				else if(time >= 0.4f)
				{
						// Only imageId 10 switches to frame 1 at launch. Other heroes keep frame 5
						// while the missile flies.
						if(imageId == 10)
						{
								sprite.spriteName = "player_" + imageId + "_1";
						}
						MainManager.instance.PlaySound(MainManager.SoundType.Hassha);
						bullet.transform.localPosition = this.transform.localPosition;
						bullet.SetActive(true);
						effectSprite.gameObject.SetActive(false);
						// Setting attackflag here hands the following frames to AttackAnimation,
						// with attackTime zeroed for the next cooldown.
						AttackMotionMoveEnd();
				}
		}
	
		protected void AttackMotionMoveEnd()
		{
				attackTime = 0;
				attackflag = true;
				attackmoveEndflag = true;
		}
	
		protected void AttackAnimation()
		{
				attackmoveEndflag = false;
				time += Time.deltaTime;
				// As in Gunz, the bullet's own height is checked against moveY, so the missile
				// flies until it reaches moveY.
				if(moveY > bullet.transform.localPosition.y)
				{
						bullet.transform.localPosition += Vector3.up * 8;
						if(Physics.Raycast(bullet.transform.position, Vector3.up, raydistance, layerMaskEnemy))
						{
								attackmoveflag = false;
								time = 0;
								attackTime = 0;
								// AttackMotionMoveEnd sets attackflag true, but the hit branch
								// below sets it false again. The net result is AttackJudge on the
								// next frame with attackTime at zero.
								AttackMotionMoveEnd();
								effectSprite.gameObject.SetActive(false);
								// This RaycastAll has no layer mask, so it gathers every collider
								// above the missile within raydistance. Only those with an
								// EnemyBase are damaged below.
								RaycastHit[] hitArray = Physics.RaycastAll(bullet.transform.position, Vector3.up, raydistance);
								spcritical = 5;
								spat = 0;
								if(hitArray != null)
								{
										attackflag = false;
										bullet.SetActive(false);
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
										// damage = attack × (1 + spat/100). spat is counted afresh
										// for each hit, as for the other heroes.
										int damageValue = (int)(attack * ((float)spat * 0.01f + 1f));
										for(int i = 0; i < GameSystem.instance.spPlayers.Count; i++)
										{
												if(GameSystem.instance.spPlayers[i].sptype == 7 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
												{
														spcritical += GameSystem.instance.spPlayers[i].sp;
												}
										}
										bool critical = false;
										// Example: attack 100 with spat 50 gives 150, and a
										// critical makes it 225. At the base spcritical of 5, a
										// critical passes on 6 of the 101 values from Range(0,
										// 101).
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
														// Every enemy shares one damageValue and critical
														// flag. Slow and wound each pass on Range values 0
														// to 20, with strength sp × 0.001.
														enemy.Damage(damageValue, knockback, attackcount, imageId, false, 3, critical);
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
						attackmoveflag = false;
						attackmoveEndflag = true;
						bullet.SetActive(false);
				}
		}
}
