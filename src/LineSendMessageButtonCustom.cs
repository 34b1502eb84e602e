/*
 * Share button that posts a score message through LINE and rewards the share. It hides itself
 * unless the language is Japanese, checks that LINE is installed, builds the text and hands off to
 * the base send. LineResult reports the send to LineService.
 */
using UnityEngine;
using Cross;
using Cross.Android;

public class LineSendMessageButtonCustom : LineSendMessageButton {

    [SerializeField]
    private string textJp = "スコア";
    private string textJp2 = "ポイント獲得！！\n君もチャレンジしよう！！\nhttp://share.example/game\n\n#";
    [SerializeField]
    private string textEn2 = "スコア";
    private string textEn3 = "ポイント獲得！！\n君もチャレンジしよう！！\nhttp://share.example/game\n\n#";
    [SerializeField]
    private int limit;
    [SerializeField]
    private int type;
    [SerializeField]
	private bool StageFlag;

	public UILabel buttonLabel;
	public MessageWindow errorWindow;
	public UILabel errorLabel;

	public static string scorestr = string.Empty;
    void Start()
	{
		// Returns early when not in play mode, so MainManager is not touched outside play.
		if (!Application.isPlaying) 
		{ return; }

		if (!MainManager.instance.GetLanguageIsJapanese(false))
		{
			gameObject.SetActive(false);
		}
	}

	void Update()
	{
		if (!Application.isPlaying) 
		{ return; }

		// Rewritten every frame, so a language change shows without a restart.
		buttonLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "トーク" : "Talk";
	}
    void OnClick()
    {
		if (!Application.isPlaying)
		{ return; }

        if (!LineManager.IsExistApplication)
        {
			errorLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "インストールしてないよ！" : "Not installed!";
			errorWindow.openFlag = true;
            return;
        }

		if (!MainManager.instance.GetLanguageIsJapanese(false)) 
		{
			// StageFlag sends the prefix alone; otherwise the score goes between prefix and
			// suffix, e.g. scorestr "1200" gives textJp + "1200" + textJp2.
			if (StageFlag) { text = textEn2; }
			else { text = textEn2 + scorestr + textEn3; }
		} 
		else 
		{
			if (StageFlag) { text = textJp; }
			else { text = textJp + scorestr + textJp2; }
		}
        base.OnClick();
    }

    void LineResult(string result)
    {
		LineService.SendMessage(Global.deviceId, type, LineSuccess, null, null);
    }

    void LineSuccess(JsonOperation jo)
    {
        if (jo == null) { return; }
        UtilityJsonObject json = jo.GetJson<UtilityJsonObject>();
        if (json == null) { return; }
        // With limit 3, counts 1 to 3 grant the reward and 0 or 4 do not.
        if (json.count <= limit && json.count >= 1)
        {
            PresentIncentive();
        }
    }

    void PresentIncentive()
    {
        // Only type 0 has a reward: one chance point, saved at once.
        switch (type)
        {
            case 0:
                SaveData.instance.data.chancePoint++;
                SaveData.instance.Save();
                break;
        }
    }
}
