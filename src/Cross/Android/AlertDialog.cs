namespace Cross.Android
{
	using UnityEngine;

	/// <summary>
	/// Native alert dialog.
	/// </summary>
	public static class AlertDialog
	{
		/// <summary>
		/// Whether the native dialog is there.
		/// </summary>
		public static bool Exist
		{
			get { return false; }
		}

		public static void Show(
			int icon,
			string title,
			string message,
			string positiveText,
			GameObject positiveGameObject,
			string positiveMethod,
			string positiveValue,
			string neutralText,
			GameObject neutralGameObject,
			string neutralMethod,
			string neutralValue,
			string negativeText,
			GameObject negativeGameObject,
			string negativeMethod,
			string negativeValue,
			params object[] @params)
		{
		}
	}
}
