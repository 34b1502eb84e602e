namespace Cross.Android
{
	using UnityEngine;

	/// <summary>
	/// Sends text through the LINE app; the result comes back as the message LineResult.
	/// </summary>
	public class LineSendMessageButton : MonoBehaviour
	{
		/// <summary>
		/// The text to send.
		/// </summary>
		public string text;

		protected void OnClick()
		{
			LineManager.SendMessage(text, gameObject.name, "LineResult");
		}
	}
}
