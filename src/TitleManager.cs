using UnityEngine;

/// <summary>
/// Title screen; moreUrl is the "more games" address from the ad list.
/// </summary>
public class TitleManager : MonoBehaviour
{
	public static string moreUrl;

	void OpenMore()
	{
		if (!string.IsNullOrEmpty(moreUrl))
		{
			Application.OpenURL(moreUrl);
		}
	}
}
