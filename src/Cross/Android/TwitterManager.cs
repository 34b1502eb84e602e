namespace Cross.Android
{
	using UnityEngine;

	/// <summary>
	/// The Twitter app.
	/// </summary>
	public static class TwitterManager
	{
		private static readonly AndroidJavaClass javaClass = new AndroidJavaClass("cross.android.TwitterManager");

		/// <summary>
		/// Whether the app is installed.
		/// </summary>
		public static bool IsExistApplication
		{
			get { return javaClass.CallStatic<bool>("isExistApplication"); }
		}

		/// <summary>
		/// Hands the text to the app; its result comes back as the message method of the named object.
		/// </summary>
		public static void Tweet(string text, string gameObjectName, string method)
		{
			javaClass.CallStatic("tweet", text, gameObjectName, method);
		}
	}
}
