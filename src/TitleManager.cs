/// <summary>
/// Title screen; moreUrl is the "more games" address from the ad list.
/// </summary>
public class TitleManager
{
	public static string moreUrl;
}
