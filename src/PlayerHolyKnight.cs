/*
 * Drives a melee hero that strikes along three rays at once: a centre ray of full
 * raydistanceAttack, and two rays 0.24 units to each side at half that length. Update dispatches
 * on the same three flags as the other heroes. AttackMove has no wind-up and passes straight to
 * AttackAnimation, which plays the swing frames for 0.5 s and then damages every enemy on each
 * ray. AttackMotionBack reopens AttackJudge once the swing ends. Damage and crit bonuses come from
 * lane allies in GameSystem.instance.spPlayers.
 */
using System;
using UnityEngine;

public class PlayerHolyKnight : PlayerBase
{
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
						// Staying only hides the sprite and heals a twentieth of hitPointMax every
						// 3 seconds. It leaves the attack flags as they are, unlike the bullet
						// heroes.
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
						// Battle status leaves the hero half transparent with its collider off,
						// and nothing else runs that frame.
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
				// attackspeed is in milliseconds against attackTime in seconds, so attackspeed 800
				// allows a strike 0.8 s after the last one zeroed attackTime.
				attackTime += Time.deltaTime;
				time += Time.deltaTime;
				if(attackTime >= attackspeed / 1000f)
				{
						RaycastHit hit;
						// The || stops at the first ray that hits. hit therefore holds the centre
						// target if there is one, otherwise the right one, otherwise the left.
						if(Physics.Raycast(this.transform.position, Vector3.up, out hit, raydistanceAttack, layerMaskEnemy)
						   || Physics.Raycast(this.transform.position + Vector3.right * 0.24f, Vector3.up, out hit, raydistanceAttack * 0.5f, layerMaskEnemy)
						   || Physics.Raycast(this.transform.position + Vector3.left * 0.24f, Vector3.up, out hit, raydistanceAttack * 0.5f, layerMaskEnemy))
						{
								AttackMotionMove(hit.collider.gameObject);
						}
						else
						{
								DefaltAnimation();
						}
				}
		}
	
		protected void AttackMotionMoveEnd()
		{
				attackTime = 0;
				attackflag = true;
				attackmoveEndflag = true;
		}
	
		protected void AttackMove()
		{
				// As soon as Update reaches AttackMove, attackflag is set, so the swing starts on
				// the next frame with attackTime at zero.
				AttackMotionMoveEnd();
		}
	
		protected void AttackAnimation()
		{
				attackmoveEndflag = false;
				time += Time.deltaTime;
				// Frame 4 shows up to 0.1 s, frame 5 up to 0.3 s and the effect sprite up to 0.5
				// s, and the strike resolves on the first frame past that.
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
						// The strike clears both attack flags and both timers before
						// AttackMotionBack reopens AttackJudge, so the cooldown counts from this
						// frame.
						attackflag = false;
						attackmoveflag = false;
						time = 0;
						attackTime = 0;
						AttackMotionBack();
						effectSprite.gameObject.SetActive(false);
						// Each side ray reaches half as far as the centre one. An enemy crossing
						// more than one ray appears in more than one array, and is damaged once
						// for each array.
						RaycastHit[] hitArray1 = Physics.RaycastAll(this.transform.position, Vector3.up, raydistanceAttack, layerMaskEnemy);
						RaycastHit[] hitArray2 = Physics.RaycastAll(this.transform.position + Vector3.right * 0.24f, Vector3.up, raydistanceAttack * 0.5f, layerMaskEnemy);
						RaycastHit[] hitArray3 = Physics.RaycastAll(this.transform.position + Vector3.left * 0.24f, Vector3.up, raydistanceAttack * 0.5f, layerMaskEnemy);
						spcritical = 5;
						spat = 0;
						if(hitArray1 != null)
						{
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
								// Example: attack 80 with spat 25 from lane allies gives 80 × 1.25
								// = 100, and a critical raises it to 150.
								int damageValue = (int)(attack * ((float)spat * 0.01f + 1f));
								for(int i = 0; i < GameSystem.instance.spPlayers.Count; i++)
								{
										if(GameSystem.instance.spPlayers[i].sptype == 7 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
										{
												spcritical += GameSystem.instance.spPlayers[i].sp;
										}
								}
								bool critical = false;
								// Range(0, 101) returns 0 to 100, so the base spcritical of 5
								// crits on 6 of 101 values. This one roll serves every enemy on
								// the centre ray.
								if(UnityEngine.Random.Range(0, 101) <= spcritical)
								{
										damageValue = (int)(damageValue * 1.5f);
										critical = true;
								}
								for(int i = 0; i < hitArray1.Length; i++)
								{
										EnemyBase enemy = hitArray1[i].collider.gameObject.GetComponent<EnemyBase>();
										if(enemy != null)
										{
												// Every enemy on the ray gets the same damageValue
												// and critical flag. Slow and wound each pass on
												// Range values 0 to 20, with strength sp × 0.001.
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
						// This is the right-hand side ray. It uses the same formula as the centre,
						// with spat and spcritical counted afresh.
						if(hitArray2 != null)
						{
								spat = 0;
								spcritical = 5;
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
								int damageValue = (int)(attack * ((float)spat * 0.01f + 1f));
								for(int i = 0; i < GameSystem.instance.spPlayers.Count; i++)
								{
										if(GameSystem.instance.spPlayers[i].sptype == 7 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
										{
												spcritical += GameSystem.instance.spPlayers[i].sp;
										}
								}
								bool critical = false;
								// The right ray makes its own crit roll, so one swing can crit on
								// one ray and not on another.
								if(UnityEngine.Random.Range(0, 101) <= spcritical)
								{
										damageValue = (int)(damageValue * 1.5f);
										critical = true;
								}
								for(int i = 0; i < hitArray2.Length; i++)
								{
										EnemyBase enemy = hitArray2[i].collider.gameObject.GetComponent<EnemyBase>();
										if(enemy != null)
										{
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
						// This is the left-hand side ray, counted the same way.
						if(hitArray3 != null)
						{
								spat = 0;
								spcritical = 5;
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
								int damageValue = (int)(attack * ((float)spat * 0.01f + 1f));
								for(int i = 0; i < GameSystem.instance.spPlayers.Count; i++)
								{
										if(GameSystem.instance.spPlayers[i].sptype == 7 && GameSystem.instance.spPlayers[i].currentStatus == 2 && GameSystem.instance.spPlayers[i].line == line)
										{
												spcritical += GameSystem.instance.spPlayers[i].sp;
										}
								}
								bool critical = false;
								// The left ray also rolls separately, at the same 6 in 101 base
								// chance unless lane allies raise spcritical.
								if(UnityEngine.Random.Range(0, 101) <= spcritical)
								{
										damageValue = (int)(damageValue * 1.5f);
										critical = true;
								}
								for(int i = 0; i < hitArray3.Length; i++)
								{
										EnemyBase enemy = hitArray3[i].collider.gameObject.GetComponent<EnemyBase>();
										if(enemy != null)
										{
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
				// Setting attackmoveEndflag alone returns Update to AttackJudge, because the
				// strike has already cleared attackflag and attackmoveflag.
				attackmoveEndflag = true;
		}
}
