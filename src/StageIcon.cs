using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Icon of one stage on the map; its GameObject name is the stage number. The star list of the
/// current mode makes it locked, unlocked or cleared, and a tap on an open icon opens the ready
/// window. In Normal mode the stage past SaveData's playLockStage stays locked until the lock
/// timer runs out or the average of the stars reaches the threshold.
/// </summary>
public class StageIcon : MonoBehaviour
{
	public UISprite sprite;
	public UISprite starSprite;
	public GameObject lockIcon;
	public UILabel lockTimeLabel;

	public bool unlockFlag { get; private set; }

	private int stageIndex;
	private bool clearFlag;
	private bool playLockFlag;

	public void Init()
	{
		stageIndex = int.Parse(gameObject.name);
		// The last row of copies may run past the stage total; those icons hide.
		if (stageIndex > WorldManager.GetStageTotal())
		{
			gameObject.SetActive(false);
			return;
		}

		List<int> stageStars = WorldManager.GetStageStars();
		int stageStarsCount = WorldManager.GetStageStarsCount();
		// Stage 1 is always open; any other opens once the stage before it has stars.
		unlockFlag = stageIndex == 1 || (stageIndex - 2 < stageStarsCount && stageStars[stageIndex - 2] > 0);
		clearFlag = stageIndex - 1 < stageStarsCount && stageStars[stageIndex - 1] > 0;

		playLockFlag = unlockFlag && !clearFlag
			&& WorldManager.worldMode == WorldManager.Mode.Normal
			&& stageIndex > SaveData.instance.data.playLockStage;
		if (playLockFlag)
		{
			InitPlayLock();
		}
		// The newest open stage takes the unlock that AddPlayLockStage marked.
		if (unlockFlag && !clearFlag && !playLockFlag && SaveData.instance.playUnlockFlag)
		{
			SaveData.instance.playUnlockFlag = false;
			MainManager.instance.PlaySound(MainManager.SoundType.StageLockOpen);
		}

		bool open = unlockFlag && !playLockFlag;
		if (!open)
		{
			sprite.spriteName = "frame_6_lock";
			sprite.color = new Color(100f / 255f, 100f / 255f, 100f / 255f);
		}
		else
		{
			sprite.spriteName = WorldManager.worldMode == WorldManager.Mode.Normal ? "frame_6_1" : "frame_6_6";
			sprite.color = Color.white;
		}
		lockIcon.SetActive(!open);
		lockTimeLabel.gameObject.SetActive(playLockFlag);

		starSprite.gameObject.SetActive(clearFlag);
		if (clearFlag)
		{
			starSprite.spriteName = "star_" + stageStars[stageIndex - 1];
		}

		TouchMessage touchMessage = GetComponent<TouchMessage>();
		if (touchMessage.sendObjects.Count <= 0)
		{
			touchMessage.sendObjects.Add(new TouchMessage.SendObject());
		}
		touchMessage.sendObjects[0].sendObject = gameObject;
		touchMessage.sendObjects[0].methodName = "LoadStage";
		touchMessage.onClickFlag = open;
	}

	void Update()
	{
		if (!playLockFlag)
		{
			return;
		}
		// MainManager counts the timer down to 0 and stops there; -1 means not running.
		if (SaveData.instance.data.playLockTimer == 0f)
		{
			SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Time);
		}
		// A ticket or Soul purchase moves the lock stage too.
		if (stageIndex <= SaveData.instance.data.playLockStage)
		{
			Init();
			return;
		}
		float time = SaveData.instance.data.playLockTimer;
		lockTimeLabel.text = ((int)(time / 60f / 60f)).ToString("00") + ":"
			+ ((int)(time / 60f) % 60).ToString("00") + ":"
			+ ((int)time % 60).ToString("00");
	}

	/// <summary>
	/// An average of the stars at or above the threshold opens the stage at once; otherwise the lock
	/// timer starts if it is not running yet.
	/// </summary>
	void InitPlayLock()
	{
		SaveData saveData = SaveData.instance;
		float starAverage = (float)WorldManager.getStageStarsNumAll() / saveData.data.stageStars.Count;
		if (starAverage >= saveData.GetPlayLockStageUnlockStar())
		{
			saveData.AddPlayLockStage(SaveData.PlayUnlockType.Star);
			playLockFlag = false;
			return;
		}
		if (saveData.data.playLockTimer < 0f)
		{
			saveData.data.playLockTimer = saveData.GetPlayLockTime();
			saveData.Save();
		}
		saveData.playLockFlag = true;
	}

	private void LoadStage()
	{
		WorldManager.SetStageNumber(stageIndex);
		StageSelectManager stageSelectManager = (StageSelectManager)FindObjectOfType(typeof(StageSelectManager));
		stageSelectManager.OpenReadyWindow(clearFlag, 0);
	}
}
