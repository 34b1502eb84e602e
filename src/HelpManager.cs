using UnityEngine;

/// <summary>
/// The stage map's help; the map only keeps a reference to it.
/// </summary>
public class HelpManager : MonoBehaviour
{
}
