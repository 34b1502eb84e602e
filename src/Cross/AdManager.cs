namespace Cross
{
	using System;
	using Cross.Android.Ad;

	/// <summary>
	/// Decides which ad a placement shows.
	/// </summary>
	public static class AdManager
	{
		/// <summary>
		/// Calls back with the ad number (0 = none) and its status.
		/// </summary>
		public static void Judge(AdType type, Action<int, AdTable.Status> action)
		{
			if (action != null)
				action(0, null);
		}
	}
}
