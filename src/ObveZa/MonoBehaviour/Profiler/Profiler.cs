using UnityEngine;

namespace ObveZa.MonoBehaviour.Profiler {
	/// <summary>
	/// Debug class only.
	/// </summary>
	internal delegate string DrawScreen();
}
