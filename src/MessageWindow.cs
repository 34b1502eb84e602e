using UnityEngine;

/// <summary>
/// A window shown by Open and hidden by Close; openFlag tells TouchMove a window is open, and
/// setting it opens or closes the window the same way (the shop and error windows set it).
/// </summary>
public class MessageWindow : MonoBehaviour
{
	private bool mOpenFlag;
	public UILabel label;

	public bool openFlag
	{
		get { return mOpenFlag; }
		set { mOpenFlag = value; gameObject.SetActive(value); }
	}

	/// <summary>
	/// The message text.
	/// </summary>
	public string text
	{
		set { label.text = value; }
	}

	public virtual void Open()
	{
		openFlag = true;
	}

	public virtual void Close()
	{
		openFlag = false;
	}
}
