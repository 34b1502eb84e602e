namespace Cross.Android
{
	/// <summary>
	/// The LINE app.
	/// </summary>
	public static class LineManager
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
