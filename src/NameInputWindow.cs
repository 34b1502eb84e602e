/*
 * Runs a name-entry dialog that edits either the player's user name or one cat's name, chosen by
 * catNameFlag. Start opens the user-name dialog by itself only on the first visit to the Cage
 * scene. Open and OpenCatName reopen it later with the current name loaded into nameWork and the
 * input field. SaveUserName closes the window and writes only when the text differs from nameWork,
 * then saves.
 */
using System;
using UnityEngine;

public class NameInputWindow : MonoBehaviour
{
	private const string AlreadyNameInputFlag_SaveKey = "AlreadyNameInputFlag";

	private int catNo = -1;

	public UIInput inputName;

	public MessageWindow window;

	public UILabel titleText;

	public bool catNameFlag;

	private string nameWork;

	/// <summary>
	/// True once SaveUserName has stored a user name; it reads PlayerPrefs, where 1 means set and a
	/// missing key counts as 0.
	/// </summary>
	public static bool AlreadyNameInputFlag
	{
		get
		{
			return PlayerPrefs.GetInt(AlreadyNameInputFlag_SaveKey, 0) == 1;
		}
		private set
		{
		}
	}

	public void Start()
	{
		if (!this.catNameFlag)
		{
			if (AlreadyNameInputFlag || Application.loadedLevelName != "Cage")
			{
				return;
			}
			this.nameWork = string.Empty;
			this.inputName.text = this.nameWork;
			this.inputName.defaultText = ((!MainManager.instance.GetLanguageIsJapanese(false)) ? "in 10 characters or less." : "10文字以内で入力してください");
			this.window.openFlag = true;
		}
		else
		{
			this.nameWork = string.Empty;
			this.inputName.text = this.nameWork;
		}

		this.InitText();
	}

	private void Update()
	{
	}

	private void SaveUserName()
	{
		// An empty user name keeps the window open, but cat names skip this check, so an empty cat
		// name can still be stored.
		if (!this.catNameFlag && this.inputName.text == string.Empty)
		{
			return;
		}
		this.window.Close();
		// If the text is unchanged, nothing is written. For example, opening with "Tom" and
		// confirming "Tom" only closes the window.
		if (this.nameWork == this.inputName.text)
		{
			return;
		}
		if (!this.catNameFlag)
		{
			SaveData.instance.data.userName = this.inputName.text;
			MainManager.instance.InitUserStatus();
			PlayerPrefs.SetInt(AlreadyNameInputFlag_SaveKey, 1);
		}
		else
		{
			SaveData.instance.oRMAccess.UpdateName(ORMAccess.CategoryType.Cat, this.catNo, this.inputName.text);
		}
		SaveData.instance.Save();
	}

	private void InitText()
	{
		if (!this.catNameFlag)
		{
			this.inputName.defaultText = ((!MainManager.instance.GetLanguageIsJapanese(false)) ? "in 10 characters or less." : "10文字以内で入力してください");
			this.titleText.text = ((!MainManager.instance.GetLanguageIsJapanese(false)) ? "Please enter name" : "名前を決めましょう！");
		}
		else
		{
			this.inputName.defaultText = ((!MainManager.instance.GetLanguageIsJapanese(false)) ? "in 8 characters or less." : "8文字以内で入力してください");
			this.titleText.text = ((!MainManager.instance.GetLanguageIsJapanese(false)) ? "Please enter cat name" : "にゃんこの名前を決めましょう！");
		}
	}

	public void Open()
	{
		this.nameWork = SaveData.instance.data.userName;
		this.inputName.text = this.nameWork;
		this.InitText();
		this.window.Open();
	}

	/// <summary>
	/// catNo is kept for SaveUserName, which passes it to UpdateName; it stays -1 until this method
	/// has been called.
	/// </summary>
	public void OpenCatName(string name, int catNo)
	{
		this.catNo = catNo;
		this.nameWork = name;
		this.inputName.text = this.nameWork;
		this.InitText();
		this.window.Open();
	}
}
