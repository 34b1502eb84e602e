using UnityEngine;

/// <summary>
/// A window shown by Open and hidden by Close; openFlag tells TouchMove a window is open.
/// </summary>
public class MessageWindow : MonoBehaviour
{
	public bool openFlag;
	public UILabel label;

	/// <summary>
	/// The message text.
	/// </summary>
	public string text
	{
		set { label.text = value; }
	}

	public virtual void Open()
	{
		gameObject.SetActive(true);
		openFlag = true;
	}

	public virtual void Close()
	{
		openFlag = false;
		gameObject.SetActive(false);
	}
}
