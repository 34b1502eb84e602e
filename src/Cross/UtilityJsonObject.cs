namespace Cross
{
	/// <summary>
	/// Reply of the share services.
	/// </summary>
	public class UtilityJsonObject
	{
		/// <summary>
		/// How many times it was counted.
		/// </summary>
		public int count;
	}
}
