using System;
using UnityEngine;

public class NameInputWindow : global::UnityEngine.MonoBehaviour
{
	private const global::System.String AlreadyNameInputFlag_SaveKey = "AlreadyNameInputFlag";

	private global::System.Int32 catNo = -1;

	public global::UIInput inputName;

	public global::MessageWindow window;

	public global::UILabel titleText;

	public global::System.Boolean catNameFlag;

	private global::System.String nameWork;

	public static global::System.Boolean AlreadyNameInputFlag
	{
		get
		{
			return global::UnityEngine.PlayerPrefs.GetInt(global::NameInputWindow.AlreadyNameInputFlag_SaveKey, 0) == 1;
		}
		private set
		{
		}
	}

	public void Start()
	{
		if (!this.catNameFlag)
		{
			if (global::NameInputWindow.AlreadyNameInputFlag || global::UnityEngine.Application.loadedLevelName != "Cage")
			{
				return;
			}
			this.nameWork = string.Empty;
			this.inputName.text = this.nameWork;
			this.inputName.defaultText = ((!global::MainManager.instance.GetLanguageIsJapanese(false)) ? "in 10 characters or less." : "10文字以内で入力してください");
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
		if (!this.catNameFlag && this.inputName.text == string.Empty)
		{
			return;
		}
		this.window.Close();
		if (this.nameWork == this.inputName.text)
		{
			return;
		}
		if (!this.catNameFlag)
		{
			global::SaveData.instance.data.userName = this.inputName.text;
			global::MainManager.instance.InitUserStatus();
			global::UnityEngine.PlayerPrefs.SetInt(global::NameInputWindow.AlreadyNameInputFlag_SaveKey, 1);
		}
		else
		{
			global::SaveData.instance.oRMAccess.UpdateName(global::ORMAccess.CategoryType.Cat, this.catNo, this.inputName.text);
		}
		global::SaveData.instance.Save();
	}

	private void InitText()
	{
		if (!this.catNameFlag)
		{
			this.inputName.defaultText = ((!global::MainManager.instance.GetLanguageIsJapanese(false)) ? "in 10 characters or less." : "10文字以内で入力してください");
			this.titleText.text = ((!global::MainManager.instance.GetLanguageIsJapanese(false)) ? "Please enter name" : "名前を決めましょう！");
		}
		else
		{
			this.inputName.defaultText = ((!global::MainManager.instance.GetLanguageIsJapanese(false)) ? "in 8 characters or less." : "8文字以内で入力してください");
			this.titleText.text = ((!global::MainManager.instance.GetLanguageIsJapanese(false)) ? "Please enter cat name" : "にゃんこの名前を決めましょう！");
		}
	}

	public void Open()
	{
		this.nameWork = global::SaveData.instance.data.userName;
		this.inputName.text = this.nameWork;
		this.InitText();
		this.window.Open();
	}

	public void OpenCatName(string name, int catNo)
	{
		this.catNo = catNo;
		this.nameWork = name;
		this.inputName.text = this.nameWork;
		this.InitText();
		this.window.Open();
	}
}
