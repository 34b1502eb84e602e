namespace Cross.Android
{
	using UnityEngine;

	/// <summary>
	/// Tweets through the Twitter app; the result comes back as the message TweetResult.
	/// </summary>
	public class TweetButton : MonoBehaviour
	{
		/// <summary>
		/// The text to tweet.
		/// </summary>
		public string text;

		protected void OnClick()
		{
			TwitterManager.Tweet(text, gameObject.name, "TweetResult");
		}
	}
}
