/*
 * Keeps a singleton MonoBehaviour whose two endless coroutines fire one-shot callbacks, one set on
 * the next frame and one at end of frame. It also offers lazily cached device facts read from
 * UserData. Registered actions pile up in multicast delegates, run together once, then clear.
 * Values are cached on first read, except a device id that is empty from every source, which is
 * looked up again each time.
 */
using System;
using System.Collections;
using UnityEngine;
using Cross;
using Cross.Android;

public class Utility : Singleton<Utility>
{
	private const string DeviceIdKey = "Utility.DeviceIdKey";

	private static string deviceId;

	private static string deviceModel;

	private static string countryCode;

	private static int versionCode = -1;

	private static string versionName;

	private Action lateUpdate;

	private Action waitForEndOfFrame;

	private void Awake()
	{
		// When base.Awake() returns true, neither coroutine starts, so callbacks registered on
		// this instance are not driven.
		if (base.Awake())
		{
			return;
		}
		base.StartCoroutine(this.UpdateLater());
		base.StartCoroutine(this.WaitForEndOfFrame());
	}

	private void Start()
	{
		Debug.Log("CountryCode : " + CountryCode);
	}

	private IEnumerator UpdateLater()
	{
		for (;;)
		{
			yield return null;
			if (this.lateUpdate != null)
			{
				this.lateUpdate();
				// Setting the delegate to null after the call also discards any action that was
				// added while it was running.
				this.lateUpdate = null;
			}
		}
	}

	private IEnumerator WaitForEndOfFrame()
	{
		for (;;)
		{
			yield return new UnityEngine.WaitForEndOfFrame();
			if (this.waitForEndOfFrame != null)
			{
				this.waitForEndOfFrame();
				this.waitForEndOfFrame = null;
			}
		}
	}

	public static void WaitForEndOfFrameRegister(Action action)
	{
		// Calls made before the singleton exists, or with a null action, are ignored without
		// error.
		if (Singleton<Utility>.Instance == null || action == null)
		{
			return;
		}
		Singleton<Utility>.Instance.waitForEndOfFrame += action;
	}

	public static void WaitForLateUpdateRegister(Action action)
	{
		if (Singleton<Utility>.Instance == null || action == null)
		{
			return;
		}
		Singleton<Utility>.Instance.lateUpdate += action;
	}

	public static bool Japanese
	{
		get
		{
			// Lowercasing makes the match case-insensitive, so "JP" and "jp" both count.
			return CountryCode.ToLower() == "jp";
		}
	}

	public static string DeviceId
	{
		get
		{
			// Sources are tried in order: the cache, UserData.DeviceId, UserData.MacAddress, then
			// PlayerPrefs. The first non-empty value wins.
			if (!string.IsNullOrEmpty(deviceId))
			{
				return deviceId;
			}
			deviceId = UserData.DeviceId;
			if (!string.IsNullOrEmpty(deviceId))
			{
				return deviceId;
			}
			deviceId = UserData.MacAddress;
			if (!string.IsNullOrEmpty(deviceId))
			{
				return deviceId;
			}
			deviceId = PlayerPrefs.GetString(DeviceIdKey, string.Empty);
			return deviceId;
		}
		set
		{
			deviceId = value;
			// Persisting the value lets the PlayerPrefs fallback return it when the UserData
			// sources are empty.
			PlayerPrefs.SetString(DeviceIdKey, deviceId);
			PlayerPrefs.Save();
		}
	}

	public static string DeviceModel
	{
		get
		{
			if (string.IsNullOrEmpty(deviceModel))
			{
				deviceModel = UserData.DeviceModel;
				return deviceModel;
			}
			return deviceModel;
		}
	}

	public static string CountryCode
	{
		get
		{
			if (!string.IsNullOrEmpty(countryCode))
			{
				return countryCode;
			}
			countryCode = UserData.CountryCode;
			return countryCode;
		}
	}

	public static int VersionCode
	{
		get
		{
			// -1 marks a value not yet read, so a real code of 0 is cached as well.
			if (versionCode < 0)
			{
				versionCode = UserData.VersionCode;
				return versionCode;
			}
			return versionCode;
		}
	}

	public static string VersionName
	{
		get
		{
			if (string.IsNullOrEmpty(versionName))
			{
				versionName = UserData.VersionName;
				return versionName;
			}
			return versionName;
		}
	}
}
