namespace Cross.Android.Ad
{
	using UnityEngine;

	/// <summary>
	/// Ad exit dialog controller.
	/// </summary>
	public class AdExitDialogController : AdDialogController
	{
		/// <summary>
		/// The span.
		/// </summary>
		public const int Span = 30;
		
		/// <summary>
		/// The span.
		/// </summary>
		private int span = 0;
		
		/// <summary>
		/// The open.
		/// </summary>
		private bool open = true;

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
			// Counts frames up to Span (30) after a prompt opens; the back key is ignored until
			// then or until a button resets open.
			if (this.span < Span) {
				this.span++;
				if (Span <= this.span) {
					this.open = true;
				}
			}
			
			// Clearing open and span first stops a held or repeated back key from queuing a second
			// prompt.
			if (this.open && Input.GetKeyUp(KeyCode.Escape)) {
				this.open = false;
				this.span = 0;
				this.Show();
			}
		}

		/// <summary>
		/// Show this instance.
		/// </summary>
		public override void Show()
		{
			base.Show();
		}

		/// <summary>
		/// Positive the specified value.
		/// </summary>
		/// <param name="value">Value.</param>
		protected void Positive(string value)
		{
			// Re-arms the prompt in case Quit does not end the app at once.
			this.open = true;
			Application.Quit();
		}

		/// <summary>
		/// Neutral the specified value.
		/// </summary>
		/// <param name="value">Value.</param>
		protected void Neutral(string value)
		{
			if(this.Status == null)
				return;
			this.open = true;
			// string01 from the server record is taken as the URL of the promoted link.
			Application.OpenURL(this.Status.string01);
		}

		/// <summary>
		/// Negative the specified value.
		/// </summary>
		/// <param name="value">Value.</param>
		protected void Negative(string value)
		{
			this.open = true;
		}
	}
}
