/*
 * Lets a player move their data to another device. Issuing a code first saves the user status
 * through MainManager, then asks Service for a takeover code for Global.deviceId and shows it with
 * the registered id and expiry date. Redeeming sends the user code and takeover code captured from
 * the two inputs; a completed result forces a data reload, otherwise an error window explains why.
 * The load and execute flags each block a second request of their kind until its callback clears
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;

public class DeviceChangeCode : MonoBehaviour
{
    public UIInput uiInputChangeCode;			
    public UIInput uiInputInvitationCode;
    public MessageWindow changeWindow;
    public MessageWindow codeWindow;
    public MessageWindow errorWindow;
    public UILabel changeCodeLabel;
    public UILabel invitationCodeLabel;
    public UILabel expirationDateLabel;
    public UILabel errorLabel;

	public List<UILabel> changeDesLabelList;
	public List<UILabel> invitaionDesLabelList;
	public UILabel exampleChangeLabel;
	public UILabel exampleInvitationLabel;
	public UILabel expirationDateDesLabel;

	private bool load;

	public string oldInvitationCode;
	public string oldChangeCode;

	private bool execute;

    void Start()
    {		 
		// Each label is localized once at start, and the loops cover every label in both lists.
		expirationDateDesLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "有効期限" : "Expiration date";
		for (int i = 0, max = changeDesLabelList.Count; i < max; ++i)
		{
			changeDesLabelList[i].text = MainManager.instance.GetLanguageIsJapanese(false) ? "引き継ぎコード" : "Takeover code";
		}
		for (int i = 0, max = invitaionDesLabelList.Count; i < max; ++i)
		{
			invitaionDesLabelList[i].text = MainManager.instance.GetLanguageIsJapanese(false) ? @"ユーザーコード" : "User Code";
		}
		exampleChangeLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "例：123456789" : "e.g.：123456789";
		exampleInvitationLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "例：987654321" : "e.g.：987654321";
	}


	/// <summary>
	/// Copies the current input text; DeviceExecuteDeviceChange sends these stored copies rather
	/// than reading the inputs, so this and SetOldInvitationCode must run before it.
	/// </summary>
	public void SetoldChangeCode() 
	{
		oldChangeCode = uiInputChangeCode.text;
	}

	public void SetOldInvitationCode() 
	{
		oldInvitationCode = uiInputInvitationCode.text;
	}

    private void OpenChangeWindow()
    {
        changeWindow.Open();
    }

    private void OpenCodeWindow()
    {
        codeWindow.Open();
    }

    public void DeviceLoadChangeCode()
    {
        // Ignores taps while a request is in flight; every save or fetch outcome sets load back to
        // false.
        if (load)
        {
            return;
        }
        load = true;

		// The code fetch starts only from the save success callback, so a failed save never
		// requests a code.
		MainManager.instance.SaveUserStatus(SaveUserStatusSuccess, SaveUserStatusFailure);
	}

	private void SaveUserStatusSuccess(JsonOperation jo)
	{
		MainManager.instance.SaveUserStatusFinish(jo);
		Service.DeviceLoadChangeCode(DeviceLoadChangeCodeSuccess, DeviceLoadChangeCodeFailure, null, Global.deviceId);
	}

	private void SaveUserStatusFailure(JsonOperation jo)
	{
		MainManager.instance.SaveUserStatusFailure(jo);
		Debug.Log("セーブ失敗");
		load = false;
	}


    private void DeviceLoadChangeCodeSuccess(JsonOperation jo)
    {
        ChangeCode code = jo.GetJson<ChangeCode>();
        // A response counts only when both the code and the expiry are non-empty; anything else,
        // including a null parse, takes the failure path and shows the error window.
        if (code != null && !string.IsNullOrEmpty(code.newDeviceChangeCode) && !string.IsNullOrEmpty(code.expirationDatetime))
        {
            Debug.Log("引き継ぎコード取得成功 = ");
            Debug.Log("引き継ぎコード = " + code.newDeviceChangeCode);
            Debug.Log("有効期限 = " + code.expirationDatetime);

            changeCodeLabel.text = code.newDeviceChangeCode;
            // The user code shown is the locally saved registered id, not a value from this
            // response.
            invitationCodeLabel.text = SaveData.instance.data.resisteredId;
            expirationDateLabel.text = code.expirationDatetime;

            codeWindow.Open();
        }
        else
        {
            DeviceLoadChangeCodeFailure(jo);
        }
        load = false;
    }



    private void DeviceLoadChangeCodeFailure(JsonOperation jo)
    {
        Debug.Log("引き継ぎコード取得失敗");	
		errorLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? ("引き継ぎコード取得に失敗しました。") : ("Code acquisition failure.");		
        errorWindow.Open();
        load = false;
    }

    public class ChangeCode
    {
        public string newDeviceChangeCode;
        public string expirationDatetime;
        public bool eof;
    }

    public void DeviceExecuteDeviceChange()
    {
        if (execute)
        {
            return;
        }
        execute = true;

        // Sends the stored user code and takeover code together with this device's id.
        Service.DeviceExecuteDeviceChange(DeviceExecuteDeviceChangeSuccess, DeviceExecuteDeviceChangeFailure, null, Global.deviceId, oldInvitationCode, oldChangeCode);
    }

    private void DeviceExecuteDeviceChangeSuccess(JsonOperation jo)
    {
        IsComplete isSuccess = jo.GetJson<IsComplete>();

        // Success needs the completion flag set and an errorCode of zero or less; isComplete true
        // with errorCode 2 still fails.
        if (isSuccess != null && isSuccess.isComplete && isSuccess.errorCode <= 0)
        {
            Debug.Log("き引継ぎ成功");
            MainManager.instance.LoadDataForcing();
        }
        else
        {
            Debug.Log("引き継ぎ失敗");

            // A null response maps to 0 and shows the invalid-code text; only errorCode 2 gets the
            // expiry message.
            switch (isSuccess != null ? isSuccess.errorCode : 0) 
			{
				case 2: errorLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? ("期限の過ぎたコードです。") : ("The code expired."); break;
				default: errorLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? ("無効なコードです。") : ("Invalid code."); break;
            }
			errorWindow.Open();
        }

        // Cleared on both branches so the player can try again after an error.
        execute = false;
    }

    /// <summary>
    /// A transport failure only logs and re-enables the button; no error window is opened here.
    /// </summary>
    private void DeviceExecuteDeviceChangeFailure(JsonOperation jo)
    {
        Debug.Log("引き継ぎ失敗");
        execute = false;
    }

    public class IsComplete
    {
        public bool isComplete;
        public int errorCode;
        public bool eof;
    }
}
