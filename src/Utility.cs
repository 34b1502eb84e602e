using System;
using System.Collections;
using UnityEngine;
using Cross;
using Cross.Android;

public class Utility : global::Cross.Singleton<global::Utility>
{
	private const string DeviceIdKey = "Utility.DeviceIdKey";

	private static global::System.String deviceId;

	private static global::System.String deviceModel;

	private static global::System.String countryCode;

	private static global::System.Int32 versionCode = -1;

	private static global::System.String versionName;

	private global::System.Action lateUpdate;

	private global::System.Action waitForEndOfFrame;

	private void Awake()
	{
		if (base.Awake())
		{
			return;
		}
		base.StartCoroutine(this.UpdateLater());
		base.StartCoroutine(this.WaitForEndOfFrame());
	}

	private void Start()
	{
		global::UnityEngine.Debug.Log("CountryCode : " + CountryCode);
	}

	private global::System.Collections.IEnumerator UpdateLater()
	{
		for (;;)
		{
			yield return null;
			if (this.lateUpdate != null)
			{
				this.lateUpdate();
				this.lateUpdate = null;
			}
		}
	}

	private global::System.Collections.IEnumerator WaitForEndOfFrame()
	{
		for (;;)
		{
			yield return new global::UnityEngine.WaitForEndOfFrame();
			if (this.waitForEndOfFrame != null)
			{
				this.waitForEndOfFrame();
				this.waitForEndOfFrame = null;
			}
		}
	}

	public static void WaitForEndOfFrameRegister(global::System.Action action)
	{
		if (global::Cross.Singleton<global::Utility>.Instance == null || action == null)
		{
			return;
		}
		global::Cross.Singleton<global::Utility>.Instance.waitForEndOfFrame += action;
	}

	public static void WaitForLateUpdateRegister(global::System.Action action)
	{
		if (global::Cross.Singleton<global::Utility>.Instance == null || action == null)
		{
			return;
		}
		global::Cross.Singleton<global::Utility>.Instance.lateUpdate += action;
	}

	public static global::System.Boolean Japanese
	{
		get
		{
			return global::Utility.CountryCode.ToLower() == "jp";
		}
	}

	public static global::System.String DeviceId
	{
		get
		{
			if (!string.IsNullOrEmpty(global::Utility.deviceId))
			{
				return global::Utility.deviceId;
			}
			global::Utility.deviceId = global::Cross.Android.UserData.DeviceId;
			if (!string.IsNullOrEmpty(global::Utility.deviceId))
			{
				return global::Utility.deviceId;
			}
			global::Utility.deviceId = global::Cross.Android.UserData.MacAddress;
			if (!string.IsNullOrEmpty(global::Utility.deviceId))
			{
				return global::Utility.deviceId;
			}
			global::Utility.deviceId = global::UnityEngine.PlayerPrefs.GetString(global::Utility.DeviceIdKey, string.Empty);
			return global::Utility.deviceId;
		}
		set
		{
			global::Utility.deviceId = value;
			global::UnityEngine.PlayerPrefs.SetString(global::Utility.DeviceIdKey, global::Utility.deviceId);
			global::UnityEngine.PlayerPrefs.Save();
		}
	}

	public static global::System.String DeviceModel
	{
		get
		{
			if (string.IsNullOrEmpty(global::Utility.deviceModel))
			{
				global::Utility.deviceModel = global::Cross.Android.UserData.DeviceModel;
				return global::Utility.deviceModel;
			}
			return global::Utility.deviceModel;
		}
	}

	public static global::System.String CountryCode
	{
		get
		{
			if (!string.IsNullOrEmpty(global::Utility.countryCode))
			{
				return global::Utility.countryCode;
			}
			global::Utility.countryCode = global::Cross.Android.UserData.CountryCode;
			return global::Utility.countryCode;
		}
	}

	public static global::System.Int32 VersionCode
	{
		get
		{
			if (global::Utility.versionCode < 0)
			{
				global::Utility.versionCode = global::Cross.Android.UserData.VersionCode;
				return global::Utility.versionCode;
			}
			return global::Utility.versionCode;
		}
	}

	public static global::System.String VersionName
	{
		get
		{
			if (string.IsNullOrEmpty(global::Utility.versionName))
			{
				global::Utility.versionName = global::Cross.Android.UserData.VersionName;
				return global::Utility.versionName;
			}
			return global::Utility.versionName;
		}
	}
}
