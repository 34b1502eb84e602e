// Stand-in for NGUI's UILabel: the text (with NGUI colour markup kept as written).
public class UILabel : UIWidget
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}
