namespace NativeDialogModes
{
	/// <summary>
	/// Mode control enum.
	/// </summary>
	public enum eModes
	{
		//type 1
		/// <summary>
		/// Use WEBVIEW_DIALOG_MODE to invoke a feed dialog that shows the
		/// dialog in a WebView, inside a Unity overlay.
		/// </summary>
		WEBVIEW_DIALOG_MODE		= 0,
		
		//type 2
		/// <summary>
		/// Use FAST_APP_SWITCH_SHARE_DIALOG to call the story dialog
		/// on the Facebook native app or web via the Safari browser.
		/// </summary>
		FAST_APP_SWITCH_SHARE_DIALOG	= 1,
	};
}
