using UnityEngine;

/// <summary>
/// Loads scenes behind LoadManager's fade: Load fades out, and the end of the fade loads the scene
/// and fades in again. The component is a SceneManager, the type LoadManager calls back.
/// </summary>
public abstract class SceneManager2 : MonoBehaviour
{
	public static SceneManager2 instance;

	private LoadManager loadManager;
	private string nextScene;

	void Awake()
	{
		instance = this;
	}

	public void Load(string sceneName)
	{
		nextScene = sceneName;
		loadManager = (LoadManager)FindObjectOfType(typeof(LoadManager));
		// Without a fade the scene loads at once.
		if (loadManager == null)
		{
			FinishFadeOut();
			return;
		}
		loadManager.scene = (SceneManager)this;
		loadManager.StartFadeOut();
	}

	public void FinishFadeIn()
	{
	}

	/// <summary>
	/// LoadManager calls this every frame after the fade out; only the first call loads.
	/// </summary>
	public void FinishFadeOut()
	{
		if (nextScene == null)
		{
			return;
		}
		string sceneName = nextScene;
		nextScene = null;
		Application.LoadLevel(sceneName);
		if (loadManager != null)
		{
			loadManager.StartFadeIn();
		}
	}
}
