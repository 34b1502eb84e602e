// Stand-in for Google Play Games' multiplayer types named by the game's delegates.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}
