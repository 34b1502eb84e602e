using UnityEngine;

/// <summary>
/// Help pages of the stage map.
/// </summary>
public class HelpManager : MonoBehaviour
{
}
