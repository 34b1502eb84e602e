// Stand-in for the Facebook Unity SDK's FBResult: the raw text of a request's answer.
public class FBResult
{
	public FBResult(string text) { Text = text; }

	public string Text { get; private set; }
}
