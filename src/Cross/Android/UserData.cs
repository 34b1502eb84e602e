namespace Cross.Android
{
	/// <summary>
	/// Information of the device.
	/// </summary>
	public static class UserData
	{
		public static string DeviceId
		{
			get { return string.Empty; }
		}

		public static string MacAddress
		{
			get { return string.Empty; }
		}

		public static string DeviceModel
		{
			get { return string.Empty; }
		}

		public static string CountryCode
		{
			get { return string.Empty; }
		}

		public static int VersionCode
		{
			get { return 0; }
		}

		public static string VersionName
		{
			get { return string.Empty; }
		}

		public static bool IsJapanese
		{
			get { return CountryCode.ToUpper() == "JP"; }
		}
	}
}
