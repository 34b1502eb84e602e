namespace Cross.Android
{
	/// <summary>
	/// The Twitter app.
	/// </summary>
	public static class TwitterManager
	{
		/// <summary>
		/// Whether the app is installed.
		/// </summary>
		public static bool IsExistApplication
		{
			get { return false; }
		}
	}
}
