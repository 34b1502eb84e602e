namespace Cross
{
	using UnityEngine;

	/// <summary>
	/// One instance of T; a later one destroys itself.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		/// <summary>
		/// The instance.
		/// </summary>
		public static T Instance { get; private set; }

		/// <summary>
		/// Returns true when another instance exists (this one is then destroyed).
		/// </summary>
		protected bool Awake()
		{
			if (Instance != null && Instance != this) {
				Destroy(gameObject);
				return true;
			}
			Instance = (T)this;
			return false;
		}
	}
}
