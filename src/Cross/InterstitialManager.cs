namespace Cross
{
	using UnityEngine;

	/// <summary>
	/// Interstitial ads.
	/// </summary>
	public static class InterstitialManager
	{
		private static readonly AndroidJavaClass javaClass = new AndroidJavaClass("cross.android.ad.InterstitialManager");

		/// <summary>
		/// Shows the ad full screen; status.string01 is its link.
		/// </summary>
		public static void Show(Ad ad, AdTable.Status status)
		{
			if (ad == Ad.None)
				return;
			javaClass.CallStatic("show", ad.ToString(), status == null ? string.Empty : status.string01);
		}

		/// <summary>
		/// Ad numbers of AdManager.Judge.
		/// </summary>
		public enum Ad
		{
			None = 0,
			AdMob = 1,
			Exchanger
		}
	}
}
