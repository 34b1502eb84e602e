namespace Cross.Android
{
	using UnityEngine;

	/// <summary>
	/// The LINE app.
	/// </summary>
	public static class LineManager
	{
		private static readonly AndroidJavaClass javaClass = new AndroidJavaClass("cross.android.LineManager");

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
		public static void SendMessage(string text, string gameObjectName, string method)
		{
			javaClass.CallStatic("sendMessage", text, gameObjectName, method);
		}
	}
}
