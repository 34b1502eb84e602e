using System;
using UnityEngine;

public class TweetButtonCustom : global::Cross.Android.TweetButton
{
	[SerializeField]
	private global::System.String textEn = "Enjoy Cat Life!!\nhttp://links.example/UK/S/sawta\n\n#catlife_game";
	
	[SerializeField]
	private global::System.String textJp = "スコア";
	
	private global::System.String textJp2 = "ポイント獲得！！\n君もチャレンジしよう！！\nhttp://links.example/UK/S/betjeeda\n\n#";
	
	[SerializeField]
	private global::System.String textEn2 = "Score ";
	
	private global::System.String textEn3 = " points!!\nTake the challenge too!!\nhttp://links.example/UK/S/betjeeda\n\n#";
	
	[SerializeField]
	private global::System.Int32 limit;
	
	[SerializeField]
	private global::System.Int32 type;
	
	[SerializeField]
	private global::System.Boolean StageFlag;
	public static global::System.String scorestr = string.Empty;

	public global::UILabel buttonLabel;

	public global::MessageWindow errorWindow;

	public global::UILabel errorLabel;

	private void Update()
	{
		if (!global::UnityEngine.Application.isPlaying)
		{
			return;
		}
		this.buttonLabel.text = ((!global::MainManager.instance.GetLanguageIsJapanese(false)) ? "Tweet" : "つぶやく");
	}

	private void OnClick()
	{
		if (!global::UnityEngine.Application.isPlaying)
		{
			return;
		}
		if (!global::Cross.Android.TwitterManager.IsExistApplication)
		{
			this.errorLabel.text = (((!global::MainManager.instance.GetLanguageIsJapanese(false)) ? "Not installed!" : "インストールしてないよ！"));
			this.errorWindow.openFlag = true;
			return;
		}
		if (!global::MainManager.instance.GetLanguageIsJapanese(false))
		{
			if (this.StageFlag)
			{
				this.text = this.textEn;
			}
			else
			{
				this.text = this.textEn2 + scorestr + this.textEn3;
			}
		}
		else if (this.StageFlag)
		{
			this.text = this.textJp;
		}
		else
		{
			this.text = this.textJp + scorestr + this.textJp2;
		}
		base.OnClick();
	}

	private void TweetResult(global::System.String result)
	{
		if (result == "-1")
		{
			global::Cross.TwitterService.Tweet(global::Global.deviceId, type, new global::System.Action<global::Cross.JsonOperation>(this.TweetSuccess), null, null);
		}
	}

	private void TweetSuccess(global::Cross.JsonOperation jo)
	{
		if (jo == null)
		{
			return;
		}
		global::Cross.UtilityJsonObject json = jo.GetJson<global::Cross.UtilityJsonObject>();
		if (json == null)
		{
			return;
		}
		global::System.Int32 count = json.count;
		if (count <= this.limit && count >= 1)
		{
			this.PresentIncentive();
		}
	}

	private void PresentIncentive()
	{
		switch (this.type)
		{
		case 0:
			global::SaveData.instance.data.chancePoint++;
			global::SaveData.instance.Save();
			break;
		}
	}
}
