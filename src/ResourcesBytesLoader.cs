using UnityEngine;

/// <summary>
/// Image of the new unit on the result screen.
/// </summary>
public class ResourcesBytesLoader : MonoBehaviour
{
}
