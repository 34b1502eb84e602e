namespace Cross
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Facebook app request button; the answer of a request goes to the one registered callback.
	/// </summary>
	public class FacebookAppRequestButton : MonoBehaviour
	{
		private static Action<FBResult> uniqueCallback;

		/// <summary>
		/// Registers the callback, replacing the one before.
		/// </summary>
		public static void CallbackUniqueRegister(Action<FBResult> callback)
		{
			uniqueCallback = callback;
		}

		protected void Callback(FBResult result)
		{
			if (uniqueCallback != null)
				uniqueCallback(result);
		}
	}
}
