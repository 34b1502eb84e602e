/// <summary>
/// Window shown when no life is left.
/// </summary>
public class NoLifeWindow
{
	public static bool NoLifeFlag;
}
