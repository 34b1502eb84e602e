namespace Cross.Android.Ad
{
	/// <summary>
	/// Ad placement, given to AdManager.Judge.
	/// </summary>
	public enum AdType
	{
		None
	}
}
