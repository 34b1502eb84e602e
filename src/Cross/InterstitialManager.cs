namespace Cross
{
	/// <summary>
	/// Interstitial ads.
	/// </summary>
	public static class InterstitialManager
	{
		public static void Show(Ad ad, AdTable.Status status)
		{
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
