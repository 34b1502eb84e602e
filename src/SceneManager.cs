/// <summary>
/// The name LoadManager and Global give the scene manager; the work is SceneManager2's.
/// </summary>
public class SceneManager : SceneManager2
{
}
