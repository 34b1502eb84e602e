namespace Cross.Android.Ad
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Ad controller.
	/// </summary>
	public abstract class AdController : MonoBehaviour
	{
		/// <summary>
		/// The create.
		/// </summary>
		[SerializeField]
		private bool create = false;
		
		/// <summary>
		/// The show.
		/// </summary>
		[SerializeField]
		private bool show = false;
		
		/// <summary>
		/// The _create.
		/// </summary>
		private bool _create = false;
		
		/// <summary>
		/// The _show.
		/// </summary>
		private bool _show = false;
		
		/// <summary>
		/// The type.
		/// </summary>
		[SerializeField]
		protected AdType type;
		
		/// <summary>
		/// Gets the status.
		/// </summary>
		/// <value>The status.</value>
		protected AdTable.Status Status { get; private set; }
		
		/// <summary>
		/// The close.
		/// </summary>
		private static bool close = false;

		/// <summary>
		/// Called when [enable].
		/// </summary>
		protected void OnEnable()
		{
			// Copies the inspector flags into private working flags so every enable re-arms the
			// create or show request; LateUpdate clears only the copies, never the serialized
			// values.
			this._create = this.create;
			this._show = this.show;
		}

		/// <summary>
		/// Called when [disable].
		/// </summary>
		protected void OnDisable()
		{
			// Closing on disable keeps a dialog from staying up for a controller that no longer
			// runs.
			this.Close();
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
			// Only reads the static flag here; LateUpdate clears it, so every controller that
			// updates this frame sees the same request first.
			if (close) {
				this.Close();
			}
		}

		/// <summary>
		/// Called after all Update functions have been called.
		/// </summary>
		protected void LateUpdate()
		{
			// Show wins over create: both flags are cleared, so a pending create never runs a
			// second time after a show.
			if (this._show) {
				this._show = false;
				this._create = false;
				// Status is stored before Create and Open run, because subclasses read this.Status
				// rather than the parameter.
				Action<int, AdTable.Status> action = (int ad, AdTable.Status status) => {
					this.Status = status;
					this.Create(ad, status);
					this.Open(ad, status);
				};
				AdManager.Judge(this.type, action);
			} else if (this._create) {
				this._create = false;
				Action<int, AdTable.Status> action = (int ad, AdTable.Status status) => {
					this.Status = status;
					this.Create(ad, status);
				};
				AdManager.Judge(this.type, action);
			}

			// Clearing the shared flag here means a controller whose Update runs after this
			// LateUpdate in the same frame misses the request.
			if (close) {
				close = false;
				this.Close();
			}
		}

		/// <summary>
		/// Create the specified ad and status.
		/// </summary>
		/// <param name="ad">Ad.</param>
		/// <param name="status">Status.</param>
		protected abstract void Create(int ad, AdTable.Status status);

		/// <summary>
		/// Open the specified ad and status.
		/// </summary>
		/// <param name="ad">Ad.</param>
		/// <param name="status">Status.</param>
		protected abstract void Open(int ad, AdTable.Status status);
		
		/// <summary>
		/// Open this instance.
		/// </summary>
		public void Open()
		{
			Action<int, AdTable.Status> action = (int ad, AdTable.Status status) => {
				this.Status = status;
				this.Open(ad, this.Status);
				// With no ad (Judge returns 0) an active controller's object is hidden.
				if (ad == 0 && this && this.gameObject.activeSelf)
					this.gameObject.SetActive(false);
			};

			AdManager.Judge(this.type, action);
		}

		/// <summary>
		/// Close this instance.
		/// </summary>
		public virtual void Close()
		{
		}

		/// <summary>
		/// Show this instance.
		/// </summary>
		public virtual void Show()
		{
			this._show = true;
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="Cross.Android.Ad.AdController"/> skip.
		/// </summary>
		/// <value><c>true</c> if skip; otherwise, <c>false</c>.</value>
		protected bool Skip {
			get {
				return false;
			}
		}
		
		/// <summary>
		/// Alls the close.
		/// </summary>
		public static void AllClose()
		{
			// Sets a request flag only; the close itself happens in the next Update or LateUpdate
			// of each enabled controller.
			close = true;
		}
	}
}
