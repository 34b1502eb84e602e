/*
 * Reads device facts from the native cross.android.UserData class; each property makes a new
 * static call on every read, so no value is cached.
 */
namespace Cross.Android
{
	using UnityEngine;

	/// <summary>
	/// Information of the device, asked of the native side.
	/// </summary>
	public static class UserData
	{
		private static readonly AndroidJavaClass javaClass = new AndroidJavaClass("cross.android.UserData");

		public static string DeviceId
		{
			get { return javaClass.CallStatic<string>("getDeviceId"); }
		}

		public static string MacAddress
		{
			get { return javaClass.CallStatic<string>("getMacAddress"); }
		}

		public static string DeviceModel
		{
			get { return javaClass.CallStatic<string>("getDeviceModel"); }
		}

		public static string CountryCode
		{
			get { return javaClass.CallStatic<string>("getCountryCode"); }
		}

		public static int VersionCode
		{
			get { return javaClass.CallStatic<int>("getVersionCode"); }
		}

		public static string VersionName
		{
			get { return javaClass.CallStatic<string>("getVersionName"); }
		}

		public static bool IsJapanese
		{
			// Upper-cases the native country code before comparing, so "jp" matches as well as
			// "JP".
			get { return CountryCode.ToUpper() == "JP"; }
		}
	}
}
