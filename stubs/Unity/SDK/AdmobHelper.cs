// Stand-in for the AdMob helper plug-in: only its namespace is imported by the game.
namespace AdmobHelperNamespace
{
	internal static class AdmobHelper
	{
	}
}
