namespace Cross
{
	/// <summary>
	/// The JSON operation of the Cross services; the work is done by ObveZa's.
	/// </summary>
	public class JsonOperation : ObveZa.MonoBehaviour.WWW.Json.JsonOperation
	{
	}
}
