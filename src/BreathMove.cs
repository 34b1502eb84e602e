using UnityEngine;

/// <summary>
/// Breathing motion of a sprite, on while the component is enabled: the scale swells and shrinks
/// around the scale it had when enabled.
/// </summary>
public class BreathMove : MonoBehaviour
{
	public float speed = 8f;
	public float range = 0.1f;

	private Vector3 baseScale;
	private float time;

	void OnEnable()
	{
		baseScale = transform.localScale;
		time = 0f;
	}

	void Update()
	{
		time += Time.deltaTime;
		transform.localScale = baseScale * (1f + Mathf.Sin(time * speed) * range);
	}
}
