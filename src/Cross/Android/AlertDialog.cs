namespace Cross.Android
{
	using UnityEngine;

	/// <summary>
	/// Native alert dialog; a button's answer comes back as the message of its object.
	/// </summary>
	public static class AlertDialog
	{
		private static readonly AndroidJavaClass javaClass = new AndroidJavaClass("cross.android.AlertDialog");

		/// <summary>
		/// Whether the native dialog is there.
		/// </summary>
		public static bool Exist
		{
			get { return javaClass != null; }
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
			// The native side addresses the answers by object name; params are joined with "_".
			javaClass.CallStatic("show", icon, title, message,
				positiveText, positiveGameObject == null ? string.Empty : positiveGameObject.name, positiveMethod, positiveValue,
				neutralText, neutralGameObject == null ? string.Empty : neutralGameObject.name, neutralMethod, neutralValue,
				negativeText, negativeGameObject == null ? string.Empty : negativeGameObject.name, negativeMethod, negativeValue,
				@params == null ? string.Empty : string.Join("_", @params));
		}
	}
}
