using UnityEngine;

/// <summary>
/// Draggable revival item. Dropping it on a slot revives every dead hero whose line matches that slot.
/// </summary>
public class Resurrection : MonoBehaviour
{
		Vector3 posicion;

		void Start()
		{
		}

		void Update()
		{
		}
	
		void OnPress(bool isPressed)
		{
				// Zero or fewer units block both press and drag.
				if(GameSystem.instance.resurrectionNum <= 0)
				{
						return;
				}
				if(isPressed)
				{
						posicion = transform.localPosition;
				}
				else
				{
						if(transform.localPosition.y < -205)
						{
								if(transform.localPosition.x <= -144)
								{
										// A unit is used for each dead hero found on the line. If
										// two share a line, one drop uses two units, and the count
										// can go below zero.
										for(int a = 0; a < GameSystem.instance.players.Count; a++)
										{
												// Living heroes on the line are skipped, so a drop
												// on a line with no dead hero spends nothing.
												if(GameSystem.instance.players[a].line == 1 && GameSystem.instance.players[a].deathFlag)
												{
														GameSystem.instance.players[a].Resurrection();
														SaveData.instance.data.resurrection -= 1;
														GameSystem.instance.resurrectionNum -= 1;
												}
										}
								}
								else if(transform.localPosition.x < -48)
								{
										for(int a = 0; a < GameSystem.instance.players.Count; a++)
										{
												if(GameSystem.instance.players[a].line == 2 && GameSystem.instance.players[a].deathFlag)
												{
														GameSystem.instance.players[a].Resurrection();
														SaveData.instance.data.resurrection -= 1;
														GameSystem.instance.resurrectionNum -= 1;
												}
										}
								}
								else if(transform.localPosition.x <= 48)
								{
										for(int a = 0; a < GameSystem.instance.players.Count; a++)
										{
												if(GameSystem.instance.players[a].line == 3 && GameSystem.instance.players[a].deathFlag)
												{
														GameSystem.instance.players[a].Resurrection();
														SaveData.instance.data.resurrection -= 1;
														GameSystem.instance.resurrectionNum -= 1;
												}
										}
								}
								else if(transform.localPosition.x <= 144)
								{
										for(int a = 0; a < GameSystem.instance.players.Count; a++)
										{
												if(GameSystem.instance.players[a].line == 4 && GameSystem.instance.players[a].deathFlag)
												{
														GameSystem.instance.players[a].Resurrection();
														SaveData.instance.data.resurrection -= 1;
														GameSystem.instance.resurrectionNum -= 1;
												}
										}
								}
								else if(transform.localPosition.x <= 240)
								{
										for(int a = 0; a < GameSystem.instance.players.Count; a++)
										{
												if(GameSystem.instance.players[a].line == 5 && GameSystem.instance.players[a].deathFlag)
												{
														GameSystem.instance.players[a].Resurrection();
														SaveData.instance.data.resurrection -= 1;
														GameSystem.instance.resurrectionNum -= 1;
												}
										}
								}
						}
						// Restoring the stored local position returns the item to its slot whether
						// or not anyone was revived.
						transform.localPosition = posicion;
				}
		}
	
		void OnDrag(Vector2 delta)
		{
				if(GameSystem.instance.resurrectionNum <= 0)
				{
						return;
				}
				Vector2 coordenadaTocada = UICamera.lastTouchPosition;
				// The touch is mapped through UICamera.currentCamera to world space. z is kept so
				// the item stays on its own plane.
				Vector2 coordenadaOriginal = UICamera.currentCamera.ScreenToWorldPoint(coordenadaTocada);
				transform.position = new Vector3(coordenadaOriginal.x, coordenadaOriginal.y, transform.position.z);
		}
}
