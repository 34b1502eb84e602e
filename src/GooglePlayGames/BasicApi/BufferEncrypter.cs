namespace GooglePlayGames.BasicApi {
	/// <summary>
	/// Transform data stream.
	/// </summary>
	public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);

	/// <summary>
	/// Invitation received delegate.
	/// </summary>
	public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	/// <summary>
	/// Match delegate.
	/// </summary>
	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
