using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Battle controller of the Stage scene.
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

	void Awake()
	{
		instance = this;
	}

	public void RecoverAnimation(GameObject target, string recover)
	{
	}

	public void DamageAnimation(GameObject target, string damage)
	{
	}

	public void DamageAnimationEnemy(GameObject target, string damage)
	{
	}

	public void EffectAnimation(GameObject target, int imageId, bool magicFlag)
	{
	}

	public void EffectAnimationEnemy(GameObject target, int imageId, bool magicFlag)
	{
	}

	public void BulletAnimation(GameObject target, int line, int attack, int attackCount, int imageId, int speed, int knockBack)
	{
	}

	public void ContinuwWindowOpen()
	{
	}

	public void GameClearAnimation()
	{
	}

	public void Continue()
	{
	}
}
