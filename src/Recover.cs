/*
 * Makes a healing item the player drags onto a hero. OnPress records where the item started and
 * OnDrag moves it under the touch. On release, a drop below y = -205 heals the hero in the column
 * under it by a fifth of hitPointMax. Each heal spends one unit from both the save data and
 * GameSystem.instance.recoveryNum, and the item then snaps back to its start.
 */
using UnityEngine;

public class Recover : MonoBehaviour
{
	Vector3 posicion;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	void OnPress(bool isPressed)
	{
		// With no units left, neither press nor drag does anything, so the item stays where it is.
		if(GameSystem.instance.recoveryNum <= 0)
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
				// Columns by local x: up to -144 is players[0], below -48 is players[1], up to 48
				// is players[2], up to 144 is players[3] and up to 240 is players[4]. A drop at x
				// 0 heals players[2], and past 240 nobody is healed.
				if(transform.localPosition.x <= -144)
				{
					GameSystem.instance.players[0].Recover((int)(GameSystem.instance.players[0].hitPointMax * 0.2f));
					SaveData.instance.data.recovery -= 1;
					GameSystem.instance.recoveryNum -= 1;
				}
				else if(transform.localPosition.x < -48)
				{
					GameSystem.instance.players[1].Recover((int)(GameSystem.instance.players[1].hitPointMax * 0.2f));
					SaveData.instance.data.recovery -= 1;
					GameSystem.instance.recoveryNum -= 1;
				}
					else if(transform.localPosition.x <= 48)
				{
					GameSystem.instance.players[2].Recover((int)(GameSystem.instance.players[2].hitPointMax * 0.2f));
					SaveData.instance.data.recovery -= 1;
					GameSystem.instance.recoveryNum -= 1;
				}
					else if(transform.localPosition.x <= 144)
				{
					GameSystem.instance.players[3].Recover((int)(GameSystem.instance.players[3].hitPointMax * 0.2f));
					SaveData.instance.data.recovery -= 1;
					GameSystem.instance.recoveryNum -= 1;
				}
					else if(transform.localPosition.x <= 240)
				{
					GameSystem.instance.players[4].Recover((int)(GameSystem.instance.players[4].hitPointMax * 0.2f));
					SaveData.instance.data.recovery -= 1;
					GameSystem.instance.recoveryNum -= 1;
				}
			}
			transform.localPosition = posicion;
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		if(GameSystem.instance.recoveryNum <= 0)
		{
			return;
		}
		Vector2 coordenadaTocada = UICamera.lastTouchPosition;
		// The last touch point is converted through the UI camera to world space, and the item's
		// own z is kept.
		Vector2 coordenadaOriginal = UICamera.currentCamera.ScreenToWorldPoint(coordenadaTocada);
		transform.position = new Vector3(coordenadaOriginal.x, coordenadaOriginal.y, transform.position.z);
	}

}
