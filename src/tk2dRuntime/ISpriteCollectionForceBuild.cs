namespace tk2dRuntime
{
	/// <summary>
	/// Sprite collection force build.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Usess the sprite collection specified.
		/// </summary>
		/// <returns><c>true</c>, if sprite collection was used, <c>false</c> otherwise.</returns>
		/// <param name="spriteCollection">Sprite collection.</param>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		/// <summary>
		/// Forces the build.
		/// </summary>
		void ForceBuild();
	}
}
