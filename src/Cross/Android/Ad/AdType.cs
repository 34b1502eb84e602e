namespace Cross.Android.Ad
{
	/// <summary>
	/// Ad placement, given to AdManager.Judge; the number is the type of the server's ad table rows.
	/// </summary>
	public enum AdType
	{
		ExitDialog = 0,
		Icon = 1,
		Exchanger = 2
	}
}
