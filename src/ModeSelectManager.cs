/*
 * Drives a three-panel menu (mode, scale, difficulty) where one panel is shown at a time and
 * modeCurrent records which one. PlayClassic moves from the mode panel to the scale panel.
 * PlaySmall and PlayBig record the chosen scale and open the difficulty panel. PlayNormal and
 * PlayHard set the static difficulty flag and load a stage scene chosen by that recorded scale.
 * Escape calls Back, which walks the same panels in reverse and loads the title scene from the
 * first panel.
 */
using UnityEngine;

public class ModeSelectManager : MonoBehaviour {

	public enum Mode
	{
		ModeSelect,
		ScaleSelect,
		DifficultSelect,
	}

	public GameObject scale;
	public GameObject difficult;
	public GameObject mode;
	public BoxCollider hardButton;
	public UISprite hardButtonLogoSprite;	// enabled設定用
	public UISprite hardButtonSprite;		// enabled設定用
	public GameObject hardButtonLock;
	public Mode modeCurrent;
	/// <summary>
	/// Static, so the value set just before a scene load is still readable after the new scene
	/// starts.
	/// </summary>
	public static bool hardModeFlag = false;
	public GameObject lock_text_1;
	public GameObject lock_text_2;

	void Awake()
	{
		MainManager.instance.SetBGM(MainManager.BgmType.BgmMap);
		modeCurrent = Mode.ModeSelect;
	}

	void PlayNormal()
	{
		hardModeFlag = false;
		WorldManager.SetStageNumber(-1);
		// smallScale is set only by PlaySmall or PlayBig and starts false, so if neither ran first
		// this loads "HardStage".
		if(smallScale)
		{
			SceneManager2.instance.Load("NormalStage");
		}
		else
		{
			SceneManager2.instance.Load("HardStage");
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Back();
		}
	}

	/// <summary>
	/// Undoes one forward step: ScaleSelect returns to the mode panel, DifficultSelect returns to
	/// the scale panel, and ModeSelect leaves the scene for "Title".
	/// </summary>
	void Back()
	{
		switch(modeCurrent)
		{
		case Mode.ModeSelect:
			SceneManager2.instance.Load("Title");
			break;
		case Mode.ScaleSelect:	// scaleからmodeへ
			scale.SetActive(false);
			difficult.SetActive(false);
			mode.SetActive(true);
			modeCurrent = Mode.ModeSelect;
			break;
		case Mode.DifficultSelect:
			scale.SetActive(true);
			difficult.SetActive(false);
			mode.SetActive(false);
			modeCurrent = Mode.ScaleSelect;
			break;
		}
	}

	void PlayHard()
	{
		hardModeFlag = true;
		WorldManager.SetStageNumber(-1);
		if(smallScale)
		{
			SceneManager2.instance.Load("NormalStage");
		}
		else
		{
			SceneManager2.instance.Load("HardStage");
		}
	}

	void PlaySmall()
	{
		modeCurrent = Mode.DifficultSelect;
		smallScale = true;
		scale.SetActive(false);
		difficult.SetActive(true);
		// The hard button is unlocked by the count of entries in stageStars: for the small scale,
		// 24 entries leaves the collider disabled with the lock and lock_text_1 shown, while 25 or
		// more enables it.
		if(SaveData.instance.data.stageStars.Count < 25)
		{
			hardButton.enabled = false;
			hardButtonLock.SetActive(true);
			lock_text_1.SetActive(true);
			lock_text_2.SetActive(false);
		}
		else
		{
			hardButton.enabled = true;
			hardButtonLock.SetActive(false);
			lock_text_1.SetActive(false);
			lock_text_2.SetActive(false);
		}
	}

	void PlayClassic()
	{
		modeCurrent = Mode.ScaleSelect;
		mode.SetActive(false);
		scale.SetActive(true);
	}

	/// <summary>
	/// Remembers which scale button opened the difficulty panel; PlayNormal and PlayHard read it to
	/// pick the scene.
	/// </summary>
	bool smallScale = false;
	void PlayBig()
	{
		modeCurrent = Mode.DifficultSelect;
		smallScale = false;
		scale.SetActive(false);
		difficult.SetActive(true);
		// Same gate as PlaySmall with a threshold of 75 entries, showing lock_text_2 instead of
		// lock_text_1 while locked.
		if(SaveData.instance.data.stageStars.Count < 75)
		{
			hardButton.enabled = false;
			hardButtonLock.SetActive(true);
			lock_text_2.SetActive(true);
			lock_text_1.SetActive(false);
		}
		else
		{
			hardButton.enabled = true;
			hardButtonLock.SetActive(false);
			lock_text_2.SetActive(false);
			lock_text_1.SetActive(false);
		}
	}
}
