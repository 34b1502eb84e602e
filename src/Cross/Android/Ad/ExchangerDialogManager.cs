namespace Cross.Android.Ad
{
	/// <summary>
	/// Ad exchanger dialog.
	/// </summary>
	public class ExchangerDialogManager : AdDialogBase<ExchangerDialogManager>
	{
		public override void Create()
		{
			Create(new object[0]);
		}
	}
}
