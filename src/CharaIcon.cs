using UnityEngine;

/// <summary>
/// Icon of one owned unit on the formation screen.
/// </summary>
public class CharaIcon : MonoBehaviour
{
	public Tbl_User_Unit unitData;
}
