namespace Cross.Android.Ad
{
	using System;
	using Component;
	using UnityEngine;
#if UNITY_EDITOR
	using UnityEditor;
#endif

	/// <summary>
	/// Ad dialog controller.
	/// </summary>
	public class AdDialogController  : AdController
	{
		/// <summary>
		/// The japanese.
		/// </summary>
		[SerializeField]
		protected bool japanese = false;
		
		/// <summary>
		/// The icon.
		/// </summary>
		[SerializeField]
		protected Cross.Android.Resources.drawable icon;
		
		/// <summary>
		/// The title.
		/// </summary>
		[SerializeField]
		protected string title = null;
		
		/// <summary>
		/// The message.
		/// </summary>
		[SerializeField]
		protected string message = null;
		
		/// <summary>
		/// The positive text.
		/// </summary>
		[SerializeField]
		protected string positiveText = null;
		
		/// <summary>
		/// The positive game object.
		/// </summary>
		[SerializeField]
		protected GameObject positiveGameObject = null;
		
		/// <summary>
		/// The positive method.
		/// </summary>
		[SerializeField]
		protected string positiveMethod = null;
		
		/// <summary>
		/// The positive value.
		/// </summary>
		[SerializeField]
		protected string positiveValue = null;
		
		/// <summary>
		/// The neutral text.
		/// </summary>
		[SerializeField]
		protected string neutralText = null;
		
		/// <summary>
		/// The neutral game object.
		/// </summary>
		[SerializeField]
		protected GameObject neutralGameObject = null;
		
		/// <summary>
		/// The neutral method.
		/// </summary>
		[SerializeField]
		protected string neutralMethod = null;
		
		/// <summary>
		/// The neutral value.
		/// </summary>
		[SerializeField]
		protected string neutralValue = null;
		
		/// <summary>
		/// The negative text.
		/// </summary>
		[SerializeField]
		protected string negativeText = null;
		
		/// <summary>
		/// The negative game object.
		/// </summary>
		[SerializeField]
		protected GameObject negativeGameObject = null;
		
		/// <summary>
		/// The negative method.
		/// </summary>
		[SerializeField]
		protected string negativeMethod = null;
		
		/// <summary>
		/// The negative value.
		/// </summary>
		[SerializeField]
		protected string negativeValue = null;
		
		/// <summary>
		/// The ad.
		/// </summary>
		protected Ad ad = Ad.None;
		
		/// <summary>
		/// The init.
		/// </summary>
		private bool init = true;

		/// <summary>
		/// Late the update.
		/// </summary>
		protected void LateUpdate()
		{
			if (this.init) {
				this.init = false;
				if (this.Skip)
					return;
				if (this.japanese == false && UserData.IsJapanese || this.japanese && UserData.IsJapanese == false) {
					this.enabled = false;
					UnityEngine.Object.Destroy(this);
					return;
				}
				this.Set();
			}
			base.LateUpdate();
		}

		/// <summary>
		/// Set this instance.
		/// </summary>
		protected void Set()
		{
			if (this.Skip)
				return;
			if (this.positiveGameObject == null) {
				this.positiveGameObject = this.gameObject;
			}
			if (string.IsNullOrEmpty(this.positiveMethod)) {
				this.positiveMethod = "Positive";
			}
			if (this.neutralGameObject == null) {
				this.neutralGameObject = this.gameObject;
			}
			if (string.IsNullOrEmpty(this.neutralMethod)) {
				this.neutralMethod = "Neutral";
			}
			if (this.negativeGameObject == null) {
				this.negativeGameObject = this.gameObject;
			}
			if (string.IsNullOrEmpty(this.negativeMethod)) {
				this.negativeMethod = "Negative";
			}
		}

		/// <summary>
		/// Raises the validate event.
		/// </summary>
		protected void OnValidate()
		{
			if (this.Skip)
				return;
			this.Set();
		}

		/// <summary>
		/// Create the specified ad and status.
		/// </summary>
		/// <param name="ad">Ad.</param>
		/// <param name="status">Status.</param>
		protected override void Create(int ad, AdTable.Status status)
		{
			this.ad = (Ad)ad;
			this.Create(this.ad);
		}

		/// <summary>
		/// Create the specified ad.
		/// </summary>
		/// <param name="ad">Ad.</param>
		protected void Create(Ad ad)
		{
			switch (ad) {
			case Ad.AdMob:
				if (AdMobDialogManager.Exist) {
					AdMobDialogManager.Instance.Create();
				}
				break;
			case Ad.Exchanger:
				if (ExchangerDialogManager.Exist) {
					ExchangerDialogManager.Instance.Create();
				}
				break;
			}
		}

		/// <summary>
		/// Open the specified ad and status.
		/// </summary>
		/// <param name="ad">Ad.</param>
		/// <param name="status">Status.</param>
		protected override void Open(int ad, AdTable.Status status)
		{
			this.ad = (Ad)ad;
			if(this.Status == null)
				return;

			if (UserData.IsJapanese) {
				this.neutralText = this.Status.string03; 
			} else {
				this.neutralText = this.Status.string02;
			}
			this.Show(this.ad, status);
		}

		/// <summary>
		/// Close this instance.
		/// </summary>
		public override void Close()
		{
		}
		
		/// <summary>
		/// Show the specified ad and status.
		/// </summary>
		/// <param name="ad">Ad.</param>
		/// <param name="status">Status.</param>
		protected void Show(Ad ad, AdTable.Status status)
		{
			if (UserData.IsJapanese == false && this.Status != null) {
				ad = (Ad)this.Status.id;
				var value = UnityEngine.Random.Range(1, 101);
				if (0 < value && value <= this.Status.state01) {
					ad = Ad.AdMob;
				} else {
					this.ShowAlertDialog();
					return;
				}
			}
			switch (ad) {
			case Ad.AdMob:
				this.ShowAdMob();
				break;
			case Ad.Exchanger:
				this.ShowExchanger();
				break;
			default:
				this.ShowAlertDialog();
				break;
			}
		}

		/// <summary>
		/// Shows the ad mob.
		/// </summary>
		private void ShowAdMob()
		{
			if (AdMobDialogManager.Exist == false) {
				return;
			}
			AdMobDialogManager.Instance.Create();
			AdMobDialogManager.Instance.Show((int)icon, title, message,
				positiveText, positiveGameObject, positiveMethod, positiveValue,
				neutralText, neutralGameObject, neutralMethod, neutralValue,
				negativeText, negativeGameObject, negativeMethod, negativeValue, null);
		}

		/// <summary>
		/// Shows the exchanger.
		/// </summary>
		private void ShowExchanger()
		{
			if (ExchangerDialogManager.Exist == false) {
				return;
			}
			ExchangerDialogManager.Instance.Create();
			ExchangerDialogManager.Instance.Show();
		}

		/// <summary>
		/// Shows the alert dialog.
		/// </summary>
		private void ShowAlertDialog()
		{
			if (AlertDialog.Exist == false) {
				return;
			}
			AlertDialog.Show((int)icon, title, message,
				positiveText, positiveGameObject, positiveMethod, positiveValue,
				neutralText, neutralGameObject, neutralMethod, neutralValue,
				negativeText, negativeGameObject, negativeMethod, negativeValue, null);
		}
		
		/// <summary>
		/// Positive the specified value.
		/// </summary>
		/// <param name="value">Value.</param>
		protected virtual void Positive(string value)
		{
		}

		/// <summary>
		/// Neutral the specified value.
		/// </summary>
		/// <param name="value">Value.</param>
		protected virtual void Neutral(string value)
		{
		}

		/// <summary>
		/// Negative the specified value.
		/// </summary>
		/// <param name="value">Value.</param>
		protected virtual void Negative(string value)
		{
		}

		/// <summary>
		/// Ad.
		/// </summary>
		public enum Ad
		{
			/// <summary>
			/// The none.
			/// </summary>
			None = 0,
			
			/// <summary>
			/// Ad mob.
			/// </summary>
			AdMob = 1,
			
			/// <summary>
			/// The exchange out call.
			/// </summary>
			Exchanger
		}
	}
}
