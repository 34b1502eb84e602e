namespace Cross.Android.Ad
{
	/// <summary>
	/// AdMob dialog.
	/// </summary>
	public class AdMobDialogManager : AdAlertDialogBase<AdMobDialogManager>
	{
		public override void Create()
		{
			CreateExecute();
		}
	}
}
