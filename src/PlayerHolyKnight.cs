using System;
using UnityEngine;

/// <summary>
/// Holy Knight hero: a melee swing that hits along three rays, a centre ray at full reach and two
/// side rays 0.24 to each side at half reach.
/// </summary>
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
						// The swing starts if any one of the three rays sees an enemy. The same
						// three rays are cast again when the blow lands.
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
				// There is no approach phase, so this goes straight to the swing.
				AttackMotionMoveEnd();
		}
	
		protected void AttackAnimation()
		{
				attackmoveEndflag = false;
				time += Time.deltaTime;
				// The blow lands once time passes 0.5 s. Everything before that only animates.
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
						// The flags and timers are cleared before the damage, so the next attack
						// waits a full attackspeed interval.
						attackflag = false;
						attackmoveflag = false;
						time = 0;
						attackTime = 0;
						AttackMotionBack();
						effectSprite.gameObject.SetActive(false);
						RaycastHit[] hitArray1 = Physics.RaycastAll(this.transform.position, Vector3.up, raydistanceAttack, layerMaskEnemy);
						RaycastHit[] hitArray2 = Physics.RaycastAll(this.transform.position + Vector3.right * 0.24f, Vector3.up, raydistanceAttack * 0.5f, layerMaskEnemy);
						RaycastHit[] hitArray3 = Physics.RaycastAll(this.transform.position + Vector3.left * 0.24f, Vector3.up, raydistanceAttack * 0.5f, layerMaskEnemy);
						spcritical = 5;
						spat = 0;
						// Each ray is resolved on its own. An enemy touched by more than one ray
						// takes the damage once per ray.
						if(hitArray1 != null)
						{
								for(int a = 0; a < GameSystem.instance.spPlayers.Count; a++)
								{
										if(GameSystem.instance.spPlayers[a].sptype == 2 && GameSystem.instance.spPlayers[a].currentStatus == 2
											 || GameSystem.instance.spPlayers[a].sptype == 9 && GameSystem.instance.spPlayers[a].currentStatus == 2)
										{
												if(GameSystem.instance.spPlayers[a].line == line)
												{
														spat += GameSystem.instance.spPlayers[a].sptype == 2 ? GameSystem.instance.spPlayers[a].sp2 : GameSystem.instance.spPlayers[a].sp;
												}
										}
								}
								// damage = attack × (1 + spat/100). For example, attack 80 with
								// spat 20 gives 96.
								int damageValue = (int)(attack * ((float)spat * 0.01f + 1f));
								for(int b = 0; b < GameSystem.instance.spPlayers.Count; b++)
								{
										if(GameSystem.instance.spPlayers[b].sptype == 7 && GameSystem.instance.spPlayers[b].currentStatus == 2 && GameSystem.instance.spPlayers[b].line == line)
										{
												spcritical += GameSystem.instance.spPlayers[b].sp;
										}
								}
								bool critical = false;
								// Crit is rolled once per ray, not once per enemy. All enemies on
								// the same ray share the result, at ×1.5.
								if(UnityEngine.Random.Range(0, 101) <= spcritical)
								{
										damageValue = (int)(damageValue * 1.5f);
										critical = true;
								}
								for(int c = 0; c < hitArray1.Length; c++)
								{
										EnemyBase component = hitArray1[c].collider.gameObject.GetComponent<EnemyBase>();
										if(component != null)
										{
												// Melee hits pass true and 2 to Damage. The ranged
												// heroes pass false and 3.
												component.Damage(damageValue, knockback, attackcount, imageId, true, 2, critical);
												if(sptype == 4)
												{
														if(UnityEngine.Random.Range(0, 101) <= 20)
														{
																component.SpeedDown(sp * 0.001f);
														}
												}
												if(sptype == 8)
												{
														if(UnityEngine.Random.Range(0, 101) <= 20)
														{
																component.Wound(sp * 0.001f);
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
								for(int d = 0; d < GameSystem.instance.spPlayers.Count; d++)
								{
										if(GameSystem.instance.spPlayers[d].sptype == 2 && GameSystem.instance.spPlayers[d].currentStatus == 2
											 || GameSystem.instance.spPlayers[d].sptype == 9 && GameSystem.instance.spPlayers[d].currentStatus == 2)
										{
												if(GameSystem.instance.spPlayers[d].line == line)
												{
														spat += GameSystem.instance.spPlayers[d].sptype == 2 ? GameSystem.instance.spPlayers[d].sp2 : GameSystem.instance.spPlayers[d].sp;
												}
										}
								}
								int damageValue = (int)(attack * ((float)spat * 0.01f + 1f));
								for(int e = 0; e < GameSystem.instance.spPlayers.Count; e++)
								{
										if(GameSystem.instance.spPlayers[e].sptype == 7 && GameSystem.instance.spPlayers[e].currentStatus == 2 && GameSystem.instance.spPlayers[e].line == line)
										{
												spcritical += GameSystem.instance.spPlayers[e].sp;
										}
								}
								bool critical = false;
								if(UnityEngine.Random.Range(0, 101) <= spcritical)
								{
										damageValue = (int)(damageValue * 1.5f);
										critical = true;
								}
								for(int f = 0; f < hitArray2.Length; f++)
								{
										EnemyBase component = hitArray2[f].collider.gameObject.GetComponent<EnemyBase>();
										if(component != null)
										{
												component.Damage(damageValue, knockback, attackcount, imageId, true, 2, critical);
												if(sptype == 4)
												{
														if(UnityEngine.Random.Range(0, 101) <= 20)
														{
																component.SpeedDown(sp * 0.001f);
														}
												}
												if(sptype == 8)
												{
														if(UnityEngine.Random.Range(0, 101) <= 20)
														{
																component.Wound(sp * 0.001f);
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
								for(int g = 0; g < GameSystem.instance.spPlayers.Count; g++)
								{
										if(GameSystem.instance.spPlayers[g].sptype == 2 && GameSystem.instance.spPlayers[g].currentStatus == 2
											 || GameSystem.instance.spPlayers[g].sptype == 9 && GameSystem.instance.spPlayers[g].currentStatus == 2)
										{
												if(GameSystem.instance.spPlayers[g].line == line)
												{
														spat += GameSystem.instance.spPlayers[g].sptype == 2 ? GameSystem.instance.spPlayers[g].sp2 : GameSystem.instance.spPlayers[g].sp;
												}
										}
								}
								int damageValue = (int)(attack * ((float)spat * 0.01f + 1f));
								for(int h = 0; h < GameSystem.instance.spPlayers.Count; h++)
								{
										if(GameSystem.instance.spPlayers[h].sptype == 7 && GameSystem.instance.spPlayers[h].currentStatus == 2 && GameSystem.instance.spPlayers[h].line == line)
										{
												spcritical += GameSystem.instance.spPlayers[h].sp;
										}
								}
								bool critical = false;
								if(UnityEngine.Random.Range(0, 101) <= spcritical)
								{
										damageValue = (int)(damageValue * 1.5f);
										critical = true;
								}
								for(int i = 0; i < hitArray3.Length; i++)
								{
										EnemyBase component = hitArray3[i].collider.gameObject.GetComponent<EnemyBase>();
										if(component != null)
										{
												component.Damage(damageValue, knockback, attackcount, imageId, true, 2, critical);
												if(sptype == 4)
												{
														if(UnityEngine.Random.Range(0, 101) <= 20)
														{
																component.SpeedDown(sp * 0.001f);
														}
												}
												if(sptype == 8)
												{
														if(UnityEngine.Random.Range(0, 101) <= 20)
														{
																component.Wound(sp * 0.001f);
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
