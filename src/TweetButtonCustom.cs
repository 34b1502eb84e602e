/*
 * Fills the tweet text of an inherited Android tweet button from the current language and
 * StageFlag, then hands over to the base click handling. For buttons that are not stage buttons,
 * the text wraps the static scorestr, so scorestr must be set before the click. When TweetResult
 * reports "-1", the tweet is reported to the server, and a count from 1 to limit grants a chance
 * point for type 0.
 */
using System;
using UnityEngine;

public class TweetButtonCustom : Cross.Android.TweetButton
{
	[SerializeField]
	private string textEn = "Enjoy Cat Life!!\nhttp://links.example/UK/S/sawta\n\n#catlife_game";
	
	[SerializeField]
	private string textJp = "スコア";
	
	private string textJp2 = "ポイント獲得！！\n君もチャレンジしよう！！\nhttp://links.example/UK/S/betjeeda\n\n#";
	
	[SerializeField]
	private string textEn2 = "Score ";
	
	private string textEn3 = " points!!\nTake the challenge too!!\nhttp://links.example/UK/S/betjeeda\n\n#";
	
	[SerializeField]
	private int limit;
	
	[SerializeField]
	private int type;
	
	[SerializeField]
	private bool StageFlag;
	public static string scorestr = string.Empty;

	public UILabel buttonLabel;

	public MessageWindow errorWindow;

	public UILabel errorLabel;

	private void Update()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		// Refreshes the label every frame, so a language change shows without reopening the
		// screen.
		this.buttonLabel.text = ((!MainManager.instance.GetLanguageIsJapanese(false)) ? "Tweet" : "つぶやく");
	}

	private void OnClick()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		// Without the Twitter app, the error window opens instead and base.OnClick is not reached.
		if (!Cross.Android.TwitterManager.IsExistApplication)
		{
			this.errorLabel.text = (((!MainManager.instance.GetLanguageIsJapanese(false)) ? "Not installed!" : "インストールしてないよ！"));
			this.errorWindow.openFlag = true;
			return;
		}
		if (!MainManager.instance.GetLanguageIsJapanese(false))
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

	private void TweetResult(string result)
	{
		// "-1" is the only result that triggers the server report; any other value is ignored.
		if (result == "-1")
		{
			Cross.TwitterService.Tweet(Global.deviceId, type, this.TweetSuccess, null, null);
		}
	}

	private void TweetSuccess(Cross.JsonOperation jo)
	{
		if (jo == null)
		{
			return;
		}
		Cross.UtilityJsonObject json = jo.GetJson<Cross.UtilityJsonObject>();
		if (json == null)
		{
			return;
		}
		int count = json.count;
		// With limit 3, counts of 1 to 3 give the reward while 0 or 4 do not; a limit of 0 never
		// rewards.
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
			SaveData.instance.data.chancePoint++;
			SaveData.instance.Save();
			break;
		}
	}
}
