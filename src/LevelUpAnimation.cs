using UnityEngine;

/// <summary>
/// Level-up mark of a unit on the result screen: Play pops the mark up with the level-up sound.
/// </summary>
public class LevelUpAnimation : MonoBehaviour
{
	public UISprite sprite;

	public void Play()
	{
		sprite.gameObject.SetActive(true);
		sprite.transform.localScale = Vector3.zero;
		iTween.ScaleTo(sprite.gameObject, iTween.Hash("x", 1f, "y", 1f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
		MainManager.instance.PlaySound(MainManager.SoundType.LevelUp);
	}
}
